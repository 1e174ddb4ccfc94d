/// <summary>
/// Groups the event names, parameter keys and fixed values used for analytics, nested by topic:
/// ads, levels and the rate-us prompt. They are C# const fields, so their values are built into any
/// calling code when it is compiled. After changing a string here, the code that uses it must be
/// rebuilt. The groups share plain names such as Parameters, Values and Result, so callers have to
/// qualify them with the outer class.
/// </summary>
[Il2CppDummyDll.TokenAttribute(Token = "0x200019A")]
public class AnalyticsKeys
{
    [Il2CppDummyDll.TokenAttribute(Token = "0x40005BC")]
    public const string Default = "default";

    /// <summary>
    /// Holds three event names for rewarded video, plus nested groups for the parameter keys of
    /// those events and their allowed values.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x200041B")]
    public class Ads
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000D91")]
        public const string VideoAdsAvailable = "video_ads_available";

        [Il2CppDummyDll.TokenAttribute(Token = "0x4000D92")]
        public const string VideoAdsStarted = "video_ads_started";

        [Il2CppDummyDll.TokenAttribute(Token = "0x4000D93")]
        public const string VideoAdsWatch = "video_ads_watch";

        /// <summary>
        /// Values that describe what happened once a video ad was shown. Start is a value here as
        /// well, so one parameter can report the start and later the end of the same ad.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x20004B5")]
        public class AdShowedResult
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ED5")]
            public const string Watched = "watched";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ED6")]
            public const string Canceled = "canceled";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ED7")]
            public const string Start = "start";
        }

        /// <summary>
        /// Outcomes for an attempt to show an ad, kept apart from AdShowedResult. A request that
        /// finds no ad can be reported as not_available before any showing begins.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x20004B4")]
        public class AdTryShowResult
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ED3")]
            public const string Success = "success";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ED4")]
            public const string NotAvailable = "not_available";
        }

        [Il2CppDummyDll.TokenAttribute(Token = "0x20004B3")]
        public class Parameters
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ECF")]
            public const string AdType = "ad_type";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ED0")]
            public const string Placement = "placement";

            /// <summary>
            /// The string "result" is also used as Levels.Parameters.Result. Both groups report
            /// their outcome under the same parameter key.
            /// </summary>
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ED1")]
            public const string Result = "result";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ED2")]
            public const string Connection = "connection";
        }
    }

    /// <summary>
    /// Event names, parameter keys and values for the start and finish of a level.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x2000419")]
    public class Levels
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000D8E")]
        public const string LevelStart = "level_start";

        [Il2CppDummyDll.TokenAttribute(Token = "0x4000D8F")]
        public const string LevelFinish = "level_finish";

        /// <summary>
        /// Each lose reason has its own value, so a report can tell apart the ways a level was
        /// lost. Win repeats the string in Levels.Values.Win.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x20004B0")]
        public class LevelFinishTypes
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC5")]
            public const string Win = "win";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC6")]
            public const string DefaultLose = "default_lose";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC7")]
            public const string CameraLose = "camera_lose";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC8")]
            public const string ElectroLockLose = "electro_lock_lose";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC9")]
            public const string SimpleLockLose = "simple_lock_lose";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ECA")]
            public const string FingerprintLockLose = "fingerprint_lock_lose";
        }

        /// <summary>
        /// Parameter keys attached to level events. The constant's name and its string value do not
        /// always match: Level maps to "level_name".
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x20004AE")]
        public class Parameters
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EB6")]
            public const string Level = "level_name";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EB7")]
            public const string Number = "level_number";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EB8")]
            public const string Count = "level_count";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EB9")]
            public const string Loop = "level_loop";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EBA")]
            public const string Type = "level_type";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EBB")]
            public const string Diff = "level_diff";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EBC")]
            public const string Random = "level_random";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EBD")]
            public const string GameMode = "game_mode";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EBE")]
            public const string Result = "result";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EBF")]
            public const string Time = "time";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC0")]
            public const string Progress = "progress";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC1")]
            public const string Score = "score";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC2")]
            public const string FinishType = "finish_type";
        }

        /// <summary>
        /// The plain win or lose result. LevelFinishTypes gives the more detailed finish reason.
        /// </summary>
        [Il2CppDummyDll.TokenAttribute(Token = "0x20004AF")]
        public class Values
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC3")]
            public const string Win = "win";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000EC4")]
            public const string Lose = "lose";
        }
    }

    /// <summary>
    /// The event and keys for the rate-us prompt: why it was shown and what the player answered.
    /// </summary>
    [Il2CppDummyDll.TokenAttribute(Token = "0x200041A")]
    public class RateUs
    {
        [Il2CppDummyDll.TokenAttribute(Token = "0x4000D90")]
        public const string RateUsEvent = "rate_us";

        [Il2CppDummyDll.TokenAttribute(Token = "0x20004B1")]
        public class Parameters
        {
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ECB")]
            public const string Reason = "show_reason";

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ECC")]
            public const string Result = "rate_result";
        }

        [Il2CppDummyDll.TokenAttribute(Token = "0x20004B2")]
        public class Values
        {
            /// <summary>
            /// The only int constant among these keys, so it can go into a numeric result where the
            /// other constants are strings.
            /// </summary>
            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ECD")]
            public const int CloseMark = 0;

            [Il2CppDummyDll.TokenAttribute(Token = "0x4000ECE")]
            public const string IdleShow = "idle_show";
        }
    }
}
