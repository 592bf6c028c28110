/// <summary>
/// The game's backend. Only its error codes are used; the calls go through UserService and
/// HighScoreService.
/// </summary>
public class BackendService
{
    public enum ErrorType
    {
        NoError,
        UserExists,
        NoConnection
    }
}
