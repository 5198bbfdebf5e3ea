/*
 * Holds two settable integer counts, one for users and one for groups.
 */
namespace NORROTO.Kernel
{
    public interface ICorrespondentAdditionally
    {
        int CountUnPublicUsers { get; set; }
        int CountUnPublicGroups { get; set; }
    }
}
