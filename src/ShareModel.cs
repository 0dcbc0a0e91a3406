/// <summary>
/// One share target: id is its slot, name the coins it earns, url its icon's name.
/// </summary>
public class ShareModel
{
    public string id;
    public string name;
    public string url;
}
