/*
 * User roles with explicit int values; zero, the default, is Owner.
 */
namespace JaltaNor.DAL.Entities
{
    public enum UserRole : int
    {
        Owner = 0,
        Admin = 1,
        ReadOnlyUser = 2,
    }
}
