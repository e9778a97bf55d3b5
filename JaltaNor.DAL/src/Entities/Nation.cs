/*
 * A nation with a required name and a code.
 */
using System.ComponentModel.DataAnnotations;
using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities;

public class Nation : Entity
{
    /// <summary>
    /// Validation rejects a null or empty name, while Code may be left out.
    /// </summary>
    [Required]
    public string Name { get; set; }
    public string Code { get; set; }
}
