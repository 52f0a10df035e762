/*
 * Holds the language and auto-update settings and checks and stores license keys, using the two
 * repositories passed to the constructor. Both settings are read synchronously during
 * construction. Setting either property changes the field at once and writes it on a background
 * task that nobody awaits. ValidateKey accepts a new 24-character key whose hash equals the stored
 * global key or that passes the digit checks in ValidateEnduserLicense; AddLicense then stores
 * either the hash or the upper-cased key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;
using UpdateManager.Services.Devices;
using UpdateManager.Services.Logger;
using UpdateManager.Services.Repositories;
using UpdateManager.ExtensionMethods;

namespace UpdateManager.Models
{
    public class SettingsModel
    {
        readonly ISettingsRepository _settingsRepository;
        readonly ILicenseRepository _licenseRepository;

        string _language;
        public string Language
        {
            get { return _language; }
            set
            {
                _language = value;
                // The calling thread is captured so that the background task can set that thread's
                // cultures once the save has finished; the getter returns the new value before
                // that happens.
                var mainThread = Thread.CurrentThread;
                Task.Run(async () =>
                    {
                        await _settingsRepository.Update("Language", _language);

                        mainThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(_language);
                        mainThread.CurrentCulture = System.Globalization.CultureInfo.GetCultureInfo(_language);
                    }
                );
            }
        }

        bool _autoUpdate;
        public bool AutoUpdate
        {
            get { return _autoUpdate; }
            set
            {
                _autoUpdate = value;
                // The setter returns before the value is written; it is stored as the bool's
                // ToString text.
                Task.Run(SaveAutoUpdate);
            }
        }

        public Task<bool> LicenseExist => _licenseRepository.LicenseExist;

        public Task<bool> IsGlobalLicensed => _licenseRepository.IsGlobalLicensed;

        public SettingsModel(ISettingsRepository settingsRepository, ILicenseRepository licenseRepository)
        {
            _settingsRepository = settingsRepository;
            _licenseRepository = licenseRepository;

            if (_settingsRepository != null)
            {
                // .Result blocks the constructor until each read finishes; with a null repository
                // the fields keep their defaults, null and false.
                _language = _settingsRepository.Get<string>("Language").Result;
                _autoUpdate = _settingsRepository.Get<bool>("AutoUpdate").Result;
            }
        }

        public async Task<bool> ValidateKey(string licenseKey)
        {
            var licenseFormat = Regex.Match(licenseKey, @"^[A-Z0-9]{24}$");

            // A key already stored in the license repository is rejected before any hash or
            // checksum work.
            var result = licenseFormat.Success && !await _licenseRepository.Exist(licenseKey);

            if (result)
            {
                // A key that is not the global one must also pass ValidateEnduserLicense, which
                // only all-digit keys can.
                return $"UM{licenseKey}".ToSha256Hash() == await _settingsRepository.Get<string>("GlobalLicenseKey") ? true : ValidateEnduserLicense(licenseKey);
            }

            return false;
        }

        public bool ValidateEnduserLicense(string licenseKey)
        {
            var licenseFormat = Regex.Match(licenseKey, @"^[0-9]{24}$");
            if (!licenseFormat.Success) return false;

            // Splitting on a captured six-character group yields the four groups with empty
            // strings between them; dropping the empties leaves groups 0 to 3.
            var tmpArr = Regex.Split(licenseKey, "(.{6})")
                .Where(x => !string.IsNullOrEmpty(x)).ToArray();
            // Subtracting 0x30 turns a digit character into its value, so group "123456" gives n1
            // from its first and fourth digits, 14, and n2 from its sixth and third, 63.
            var n1 = (tmpArr[0][0] - 0x30) * 10 + tmpArr[0][3] - 0x30;
            var n2 = (tmpArr[0][5] - 0x30) * 10 + tmpArr[0][2] - 0x30;
            var n3 = (tmpArr[1][1] - 0x30) * 10 + tmpArr[1][2] - 0x30;
            var n4 = tmpArr[2][0] - 0x30;
            var n5 = (tmpArr[3][2] - 0x30) * 10 + tmpArr[3][3] - 0x30;

            n1 -= 99;
            // n1 passes only when the first two digits of group 3 equal 99 minus n1, for example
            // 85 when n1 is 14.
            n1 += (tmpArr[3][0] - 0x30) * 10 + tmpArr[3][1] - 0x30;
            if (n1 != 0) return false;

            n2 -= 99;
            n2 += (tmpArr[3][4] - 0x30) * 10 + tmpArr[3][5] - 0x30;
            if (n2 != 0) return false;

            // The remaining checks tie each group to the one before it: the second and third
            // digits of group 1 must equal group 0 mod 23, the first digit of group 2 group 1 mod
            // 9, and the third and fourth digits of group 3 group 2 mod 17.
            n3 -= Convert.ToInt32(tmpArr[0]) % 23;
            if (n3 != 0) return false;

            n4 -= Convert.ToInt32(tmpArr[1]) % 9;
            if (n4 != 0) return false;

            n5 -= Convert.ToInt32(tmpArr[2]) % 17;
            if (n5 != 0) return false;

            return true;
        }

        public async Task AddLicense(string licenseKey)
        {
            var gk = $"UM{licenseKey}".ToSha256Hash();
            // A key whose hash matches the global key is stored as that hash; any other key is
            // stored upper-cased.
            if (gk == await _settingsRepository.Get<string>("GlobalLicenseKey"))
                await _licenseRepository.Create(new LicenseRecord { Key = gk });
            else
                await _licenseRepository.Create(new LicenseRecord { Key = licenseKey.ToUpper() });
        }

        public async Task<IEnumerable<LicenseRecord>> GetEnduserLicenses() { return await _licenseRepository.GetAll(); }

        async Task SaveAutoUpdate()
        {
            await _settingsRepository.Update("AutoUpdate", _autoUpdate.ToString());
        }
    }
}
