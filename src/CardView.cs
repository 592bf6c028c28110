/// <summary>
/// A droppable card as the cards panel shows it. FoundCount 0 means not found yet.
/// </summary>
public class CardView
{
    public string Id { get; set; }
    public string Name { get; set; }
    public string Description { get; set; }
    public int FoundCount { get; set; }
}
