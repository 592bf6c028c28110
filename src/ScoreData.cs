/// <summary>
/// One row of a high score list.
/// </summary>
public class ScoreData
{
    public int UserID { get; set; }
    public string Alias { get; set; }
    public int Points { get; set; }
}
