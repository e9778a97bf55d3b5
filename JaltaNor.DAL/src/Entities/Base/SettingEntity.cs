/*
 * A stored setting that holds a name, a type label and a string value.
 */
using JaltaNor.Interfaces;

namespace JaltaNor.DAL.Entities.Base
{
    public class SettingEntity : Entity, ISettingEntity
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public string Value { get; set; }
    }
}
