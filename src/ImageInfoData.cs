/// <summary>
/// A template table row: an ID and a type, both kept as text.
/// </summary>
public class ImageInfoData
{
    public string ID;
    public string Type;
}
