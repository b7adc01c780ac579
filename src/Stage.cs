/// <summary>
/// A queued stage: its court and its strokes against par.
/// </summary>
[System.Serializable]
public class Stage
{
    public int CourtIndex;
    public int Score;
}
