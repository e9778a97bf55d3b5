/*
 * Exposes each league setting as a typed property over the settings store. Each property uses its
 * own name, from nameof, as the stored key, along with a default that the getter returns when no
 * row exists. Reads go through the store's cache and query the database once per key. Writes
 * update the cache at once and persist in the background without being awaited. Renaming a
 * property therefore changes its key, and that property no longer reads values saved under the old
 * name.
 */
using JaltaNor.Interfaces;
using JaltaNor.DAL.Entities;
using JaltaNor.DAL.SettingsStore.Base;

namespace JaltaNor.DAL.SettingsStore
{
    public class LeagueSettingsBundle : SettingsBundle<LeagueSetting>
    {
        public LeagueSettingsBundle(ISettingsStore<LeagueSetting> settingsStore) : base(settingsStore)
        {
        }

        /// <summary>
        /// Values are read back by the store's Deserialize, which accepts only string, int, bool
        /// and byte array types, so any new property here should use one of those.
        /// </summary>
        public string LeagueName
        {
            get => _settingStore.GetSetting(nameof(LeagueName), string.Empty);
            set => _settingStore.SaveSetting(nameof(LeagueName), value);
        }

        /// <summary>
        /// No null logo is ever stored: setting null saves an empty byte array, and the getter
        /// turns an empty array back into null. Clearing the logo and never setting one therefore
        /// both read as null.
        /// </summary>
        public byte[]? LeagueLogo
        {
            get
            {
                var data = _settingStore.GetSetting<byte[]?>(nameof(LeagueLogo), null);
                if (data is { Length: 0 }) return null;
                return data;
            }
            set
            {
                var data = value;
                if (value == null) data = new byte[] { };
                _settingStore.SaveSetting(nameof(LeagueLogo), data);
            }
        }

        /// <summary>
        /// The ID is created on first read. A missing, empty or whitespace value is replaced by a
        /// new GUID string, which is written back through the setter so later reads return the same
        /// ID. That write runs in the background. If it fails, the store drops the cached value and
        /// the next read generates a different GUID.
        /// </summary>
        public string LeagueId
        {
            get
            {
                var value = _settingStore.GetSetting(nameof(LeagueId), string.Empty);
                if (string.IsNullOrWhiteSpace(value))
                {
                    value = Guid.NewGuid().ToString();
                    LeagueId = value;
                }

                return value;
            }
            set => _settingStore.SaveSetting(nameof(LeagueId), value);
        }

        public string LeagueFullName
        {
            get => _settingStore.GetSetting(nameof(LeagueFullName), string.Empty);
            set => _settingStore.SaveSetting(nameof(LeagueFullName), value);
        }

        public string LeagueShortName
        {
            get => _settingStore.GetSetting(nameof(LeagueShortName), string.Empty);
            set => _settingStore.SaveSetting(nameof(LeagueShortName), value);
        }

        public string LeagueLogoFileName
        {
            get => _settingStore.GetSetting(nameof(LeagueLogoFileName), string.Empty);
            set => _settingStore.SaveSetting(nameof(LeagueLogoFileName), value);
        }

        public string LinkedCloudId
        {
            get => _settingStore.GetSetting(nameof(LinkedCloudId), string.Empty);
            set => _settingStore.SaveSetting(nameof(LinkedCloudId), value);
        }

        /// <summary>
        /// Each getter below supplies its own default, such as false here, true for
        /// IsStandingsShowReserves, 20 for StandingsMaxDrivers, 85 for RenderOutputQuality and 30
        /// for RenderPenaltiesSummaryMaxDrivers. Changing a default alters behaviour only for
        /// leagues that never saved that value.
        /// </summary>
        public bool IsSeparateReservesAtStandings
        {
            get => _settingStore.GetSetting(nameof(IsSeparateReservesAtStandings), false);
            set => _settingStore.SaveSetting(nameof(IsSeparateReservesAtStandings), value);
        }

        public bool IsStandingsShowReserves
        {
            get => _settingStore.GetSetting(nameof(IsStandingsShowReserves), true);
            set => _settingStore.SaveSetting(nameof(IsStandingsShowReserves), value);
        }

        public int StandingsMaxDrivers
        {
            get => _settingStore.GetSetting(nameof(StandingsMaxDrivers), 20);
            set => _settingStore.SaveSetting(nameof(StandingsMaxDrivers), value);
        }

        public bool IsReserveBringTeamPoints
        {
            get => _settingStore.GetSetting(nameof(IsReserveBringTeamPoints), true);
            set => _settingStore.SaveSetting(nameof(IsReserveBringTeamPoints), value);
        }

        public bool IsStandingsShowAllLineups
        {
            get => _settingStore.GetSetting(nameof(IsStandingsShowAllLineups), true);
            set => _settingStore.SaveSetting(nameof(IsStandingsShowAllLineups), value);
        }

        public bool IsStandingsShowAllLineupsAndReserves
        {
            get => _settingStore.GetSetting(nameof(IsStandingsShowAllLineupsAndReserves), false);
            set => _settingStore.SaveSetting(nameof(IsStandingsShowAllLineupsAndReserves), value);
        }

        public int RenderTheme
        {
            get => _settingStore.GetSetting(nameof(RenderTheme), 0);
            set => _settingStore.SaveSetting(nameof(RenderTheme), value);
        }

        public int RenderOutputQuality
        {
            get => _settingStore.GetSetting(nameof(RenderOutputQuality), 85);
            set => _settingStore.SaveSetting(nameof(RenderOutputQuality), value);
        }

        public int RenderPenaltiesSummaryMaxDrivers
        {
            get => _settingStore.GetSetting(nameof(RenderPenaltiesSummaryMaxDrivers), 30);
            set => _settingStore.SaveSetting(nameof(RenderPenaltiesSummaryMaxDrivers), value);
        }

        public bool IsLineupsRenderReserves
        {
            get => _settingStore.GetSetting(nameof(IsLineupsRenderReserves), false);
            set => _settingStore.SaveSetting(nameof(IsLineupsRenderReserves), value);
        }

        public bool IsLineupsGenTextPreferDiscordLink
        {
            get => _settingStore.GetSetting(nameof(IsLineupsGenTextPreferDiscordLink), false);
            set => _settingStore.SaveSetting(nameof(IsLineupsGenTextPreferDiscordLink), value);
        }

        public bool IsLineupsGenTextHighlihghtDrivers
        {
            get => _settingStore.GetSetting(nameof(IsLineupsGenTextHighlihghtDrivers), true);
            set => _settingStore.SaveSetting(nameof(IsLineupsGenTextHighlihghtDrivers), value);
        }

        public bool IsLineupsGenTextShowAdditionalDriverInfo
        {
            get => _settingStore.GetSetting(nameof(IsLineupsGenTextShowAdditionalDriverInfo), true);
            set => _settingStore.SaveSetting(nameof(IsLineupsGenTextShowAdditionalDriverInfo), value);
        }

        public bool IsLineupsGenTextUseAlternalativeStyle
        {
            get => _settingStore.GetSetting(nameof(IsLineupsGenTextUseAlternalativeStyle), true);
            set => _settingStore.SaveSetting(nameof(IsLineupsGenTextUseAlternalativeStyle), value);
        }

        /// <summary>
        /// With a null default, this getter returns null when nothing is saved, despite the
        /// non-nullable string type, so callers must handle null.
        /// </summary>
        public string LeagueRolesAdditionalRaw
        {
            get => _settingStore.GetSetting<string?>(nameof(LeagueRolesAdditionalRaw), null)!;
            set => _settingStore.SaveSetting(nameof(LeagueRolesAdditionalRaw), value);
        }

        /// <summary>
        /// Like LeagueRolesAdditionalRaw, this reads as null until a template is saved.
        /// </summary>
        public string GenerationTextPenaltiesTemplate
        {
            get => _settingStore.GetSetting<string?>(nameof(GenerationTextPenaltiesTemplate), null)!;
            set => _settingStore.SaveSetting(nameof(GenerationTextPenaltiesTemplate), value);
        }
        
        /// <summary>
        /// Reads false until the flag is saved, so a league that never stored it counts as not
        /// migrated.
        /// </summary>
        public bool IsNewGapProcessingMigrated
        {
            get => _settingStore.GetSetting(nameof(IsNewGapProcessingMigrated), false);
            set => _settingStore.SaveSetting(nameof(IsNewGapProcessingMigrated), value);
        }
    }
}
