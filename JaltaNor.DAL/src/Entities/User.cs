/*
 * An account with a name, a guid, a password string and a role; the role appears in JSON as its
 * member name.
 */
using System.Text.Json.Serialization;
using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities;

public class User : Entity
{
    public string Name { get; set; }
    public string Guid { get; set; }
    public string Password { get; set; }

    [JsonConverter(typeof(JsonStringEnumConverter))]
    public UserRole UserRole { get; set; }
}
