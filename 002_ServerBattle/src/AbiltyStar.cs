/// <summary>
/// A star of an ability book: one per attribute position, solid when that attribute is open and
/// rolled to its top value.
/// </summary>
public class AbiltyStar : IStar
{
    public int Position { get; set; }
    public bool IsSolid { get; set; }
}
