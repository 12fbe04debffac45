/// <summary>
/// Anything that sends notifications to observers. Observers receive it as the first argument of
/// SubjectObserver.OnNotify, so they can tell which subject spoke.
/// </summary>
public interface ISubject
{
}
