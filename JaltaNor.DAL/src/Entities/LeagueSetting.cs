/*
 * Takes all of its members from SettingEntity and adds none, so league settings have the same
 * shape as that base.
 */
using JaltaNor.DAL.Entities.Base;

namespace JaltaNor.DAL.Entities;

public class LeagueSetting : SettingEntity
{
}
