public class RecruitTrigger : TriggerBase
{
    /// <summary>
    /// A living character that enters joins the player's recruits.
    /// </summary>
    public override void AliveTrigger(CharacterBase character)
    {
        base.AliveTrigger(character);
        CharactersComponent.Recruit(character);
    }
}
