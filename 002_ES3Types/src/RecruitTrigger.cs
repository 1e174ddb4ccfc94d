public class RecruitTrigger : TriggerBase
{
    /// <summary>
    /// Deliberately ignores living characters entering.
    /// </summary>
    public override void AliveTrigger(CharacterBase character)
    {
    }
}
