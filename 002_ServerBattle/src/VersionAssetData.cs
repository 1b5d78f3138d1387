/// <summary>
/// One asset of a version list: its name, the MD5 of its file and its size in bytes.
/// </summary>
public class VersionAssetData
{
    public string Name;
    public string Md5;
    public long Size;
}
