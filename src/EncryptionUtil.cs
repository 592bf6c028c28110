/// <summary>
/// GameController keeps an instance of this; nothing of it is used.
/// </summary>
public class EncryptionUtil {
}
