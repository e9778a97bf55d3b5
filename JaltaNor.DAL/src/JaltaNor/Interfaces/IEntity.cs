/*
 * Gives each implementing entity an integer Id, which the repository contract requires.
 */
namespace JaltaNor.Interfaces
{
    public interface IEntity
    {
        int Id { get; set; }
    }
}
