// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
namespace DevExpress.Utils
{
    /// <summary>A three-state boolean: the owner's default, True or False.</summary>
    public enum DefaultBoolean
    {
        Default = 0,
        True = 1,
        False = 2
    }
}
