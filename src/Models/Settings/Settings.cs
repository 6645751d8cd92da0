/*
 * Holds the device configuration as one lazily created object made of twelve section objects, each
 * built from a JSON object. Construction first fills every section from the JSON in the embedded
 * DefaultSettings resource. When the first storage card yields a Settings.json, every section
 * except VersionSettings is replaced by the stored one, as long as that section is present and
 * builds without error; otherwise the default is kept. While the validation-check section is
 * loaded, the stored version name is compared with "2.1.0", and older or unreadable versions get
 * fixed purge and sample times. JsonObject rebuilds the whole tree under the same keys the
 * constructor reads, ToString renders it as text, and Synchronize writes that text back to
 * Settings.json so a later construction reads it again.
 */
using System;
using System.IO;
using System.Text;
using MaskFit.Models.Json;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Settings
{
    public class Settings : ObjectConvertible
    {
        private const int _MaxMaskPurgeTime = 60;
        private const int _MaxMaskSampleTime = 30;
        private const int _MaxMaskPurgeTime20 = 20;
        private const int _MaskPurgeTime6 = 6;
        private const int _MaskPurgeTime10 = 10;
        /// <summary>
        /// Value written into MinMaskPurgeTime, ZeroMaskPurgeTime and MaxMaskPurgeTime when a
        /// stored validation section is migrated from a version before 2.1.0.
        /// </summary>
        private const int _MaxMaskPurgeTime12 = 12;
        /// <summary>
        /// Value written into ZeroMaskSampleTime and MaxMaskSampleTime during the same migration.
        /// </summary>
        private const int _MaxMaskSampleTime20 = 20;
        /// <summary>
        /// File name used both by the constructor when reading overrides from the card and by
        /// Synchronize when writing them back.
        /// </summary>
        private const string settingsFileName = "Settings.json";
        private static Settings _instance;
        /// <summary>
        /// Directory of the first storage card, or null when there is none; a null here makes
        /// Path.Combine in Synchronize throw, which is how that method ends up returning false.
        /// </summary>
        private string savePath {
            get {
                StorageCard card = StorageCard.First;
                if (card == null) { return null; }
                return card.Path;
            }
        }

        public DailyCheckSettings DailyCheckSettings { get; set; }
        public DateAndTime DateAndTime { get; set; }
        public DeviceInfo DeviceInfo { get; set; }
        public GlobalSettings GlobalSettings { get; set; }
        public PrinterSetup PrinterSetup { get; set; }
        public PCToolSettings PCToolSettings { get; set; }
        public ValidationCheckSettings ValidationCheckSettings { get; set; }
        public PeopleSettings PeopleSettings { get; set; }
        public ProtocolSettings ProtocolSettings { get; set; }
        public VersionSettings VersionSettings { get; set; }
        public FitTestSettings FitTestSettings { get; set; }
        public FitCheckSettings FitCheckSettings { get; set; }

        /// <summary>
        /// Creates the settings on first access and returns that same object afterwards. If the
        /// constructor throws, _instance stays null and the next access tries construction again.
        /// </summary>
        public static Settings Instance
        {
            get
            {
                if (_instance == null) { _instance = new Settings(); }
                return _instance;
            }
        }

        /// <summary>
        /// Defaults are loaded before card values so that every section has a value even when the
        /// card file lacks it or holds a section that fails to build.
        /// </summary>
        private Settings()
        {
            // The defaults are parsed without any try, so a malformed embedded resource makes
            // construction fail instead of leaving sections null.
            byte[] bytes = Properties.Resources.DefaultSettings;
            string text = Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            Value value = Value.Parse(text);
            Object jsonObject;
            jsonObject = value["DailyCheckSettings"].ObjectValue;
            this.DailyCheckSettings = new DailyCheckSettings(jsonObject);
            jsonObject = value["DateAndTime"].ObjectValue;
            this.DateAndTime = new DateAndTime(jsonObject);
            jsonObject = value["GlobalSettings"].ObjectValue;
            this.GlobalSettings = new GlobalSettings(jsonObject);
            jsonObject = value["PrinterSetup"].ObjectValue;
            this.PrinterSetup = new PrinterSetup(jsonObject);
            jsonObject = value["DeviceInfo"].ObjectValue;
            this.DeviceInfo = new DeviceInfo(jsonObject);
            jsonObject = value["PCToolSettings"].ObjectValue;
            this.PCToolSettings = new PCToolSettings(jsonObject);
            jsonObject = value["ValidationCheckSettings"].ObjectValue;
            this.ValidationCheckSettings = new ValidationCheckSettings(jsonObject);
            jsonObject = value["PeopleSettings"].ObjectValue;
            this.PeopleSettings = new PeopleSettings(jsonObject);
            jsonObject = value["ProtocolSettings"].ObjectValue;
            this.ProtocolSettings = new ProtocolSettings(jsonObject);
            jsonObject = value["VersionSettings"].ObjectValue;
            this.VersionSettings = new VersionSettings(jsonObject);
            jsonObject = value["FitTestSettings"].ObjectValue;
            this.FitTestSettings = new FitTestSettings(jsonObject);
            jsonObject = value["FitCheckSettings"].ObjectValue;
            this.FitCheckSettings = new FitCheckSettings(jsonObject);

            // A missing card or a null result from Read skips all overrides and keeps every
            // default.
            StorageCard card = StorageCard.First;
            string input = card != null ? card.Read(Settings.settingsFileName) : null;
            if (input != null)
            {
                // This parse sits outside any try, so if it throws, construction fails. Once it
                // succeeds, each section is replaced on its own, and a section whose constructor
                // throws keeps its default without affecting the others.
                Value deserialized = Value.Parse(input);
                jsonObject = deserialized["DailyCheckSettings"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        DailyCheckSettings dcs = new DailyCheckSettings(jsonObject);
                        this.DailyCheckSettings = dcs;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["DateAndTime"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        DateAndTime dat = new DateAndTime(jsonObject);
                        this.DateAndTime = dat;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["GlobalSettings"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        GlobalSettings gs = new GlobalSettings(jsonObject);
                        this.GlobalSettings = gs;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["PrinterSetup"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        PrinterSetup ps = new PrinterSetup(jsonObject);
                        this.PrinterSetup = ps;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["DeviceInfo"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        DeviceInfo nsf = new DeviceInfo(jsonObject);
                        this.DeviceInfo = nsf;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["PCToolSettings"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        PCToolSettings nsf = new PCToolSettings(jsonObject);
                        this.PCToolSettings = nsf;
                    }
                    catch (Exception) { }
                }
                // VersionSettings is never replaced from the card; the stored version section is
                // read only inside this block, to decide whether old timing values need migrating.
                jsonObject = deserialized["ValidationCheckSettings"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        // The new section is changed in place by the migration below and assigned
                        // only at the end, so an exception before that point leaves the default
                        // validation section.
                        ValidationCheckSettings vcs = new ValidationCheckSettings(jsonObject);

                        // cleanup for sample times
                        // if coming from a previous version with differing values, update
                        try
                        {
                            // get the current version
                            // if not found, set to 2.1.0
                            jsonObject = deserialized["VersionSettings"].ObjectValue;
                            // This reuses jsonObject for the stored version section; the next
                            // section reloads jsonObject, so the reuse has no effect further on.
                            // Any exception from the lookup or from this constructor lands in the
                            // catch below.
                            VersionSettings vs = new VersionSettings(jsonObject);

                            // if this is a previous version, check for old sample times
                            if (string.Compare(vs.VersionName, "Version 2.1.0".Substring(8, 5)) == -1)
                            {
                                // Each check assigns only when the value differs, so the end
                                // result is the same as assigning unconditionally.
                                if (vcs.MinMaskPurgeTime != _MaxMaskPurgeTime12)
                                {
                                    vcs.MinMaskPurgeTime = _MaxMaskPurgeTime12;
                                }

                                if (vcs.ZeroMaskPurgeTime != _MaxMaskPurgeTime12)
                                {
                                    vcs.ZeroMaskPurgeTime = _MaxMaskPurgeTime12;
                                }

                                if (vcs.MaxMaskPurgeTime != _MaxMaskPurgeTime12)
                                {
                                    vcs.MaxMaskPurgeTime = _MaxMaskPurgeTime12;
                                }

                                if (vcs.ZeroMaskSampleTime != _MaxMaskSampleTime20)
                                {
                                    vcs.ZeroMaskSampleTime = _MaxMaskSampleTime20;
                                }

                                if (vcs.MaxMaskSampleTime != _MaxMaskSampleTime20)
                                {
                                    vcs.MaxMaskSampleTime = _MaxMaskSampleTime20;
                                }
                            }

                            else
                            {
                                // This sets the name on the default VersionSettings held by this
                                // instance, not on the one parsed from the card; in the
                                // older-version branch above, that name keeps its default value.
                                this.VersionSettings.VersionName = "Version 2.1.0".Substring(8, 5);
                            }
                        }
                        catch (Exception)
                        {
                            // An unreadable version is treated like an old one: the name is set to
                            // "2.1.0" and all five timings are forced, so a file without a
                            // readable version section still gets the migrated values.
                            this.VersionSettings.VersionName = "Version 2.1.0".Substring(8, 5);

                            vcs.MinMaskPurgeTime = _MaxMaskPurgeTime12;
                            vcs.ZeroMaskPurgeTime = _MaxMaskPurgeTime12;
                            vcs.MaxMaskPurgeTime = _MaxMaskPurgeTime12;
                            vcs.ZeroMaskSampleTime = _MaxMaskSampleTime20;
                            vcs.MaxMaskSampleTime = _MaxMaskSampleTime20;
                        }

                        // The section is assigned only after migration, so the stored validation
                        // settings never take effect with their old timings.
                        this.ValidationCheckSettings = vcs;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["PeopleSettings"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        PeopleSettings p = new PeopleSettings(jsonObject);
                        this.PeopleSettings = p;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["ProtocolSettings"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        ProtocolSettings p = new ProtocolSettings(jsonObject);
                        this.ProtocolSettings = p;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["FitTestSettings"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        FitTestSettings fts = new FitTestSettings(jsonObject);
                        this.FitTestSettings = fts;
                    }
                    catch (Exception) { }
                }
                jsonObject = deserialized["FitCheckSettings"].ObjectValue;
                if (jsonObject != null)
                {
                    try
                    {
                        FitCheckSettings fcs = new FitCheckSettings(jsonObject);
                        this.FitCheckSettings = fcs;
                    }
                    catch (Exception) { }
                }
            }
        }
        
        /// <summary>
        /// Writes the ToString output as UTF-8 to Settings.json on the first card, and
        /// FileMode.Create replaces any existing file. Returns true only when the write completes.
        /// A missing card, an I/O error or a serialization error all return false, and the
        /// exception is discarded.
        /// </summary>
        public bool Synchronize()
        {
            try
            {
                string filePath = Path.Combine(savePath, settingsFileName);
                using (FileStream stream = File.Open(filePath, FileMode.Create))
                {
                    byte[] bytes = UTF8Encoding.UTF8.GetBytes(this.ToString());
                    stream.Write(bytes, 0, bytes.Length);
                }
                return true;
            }
            catch (Exception) { }
            return false;
        }

        /// <summary>
        /// Renders the tree from JsonObject; this is the text Synchronize saves and the constructor
        /// later parses.
        /// </summary>
        public override string ToString()
        {
            return this.JsonObject.ToString();
        }

        /// <summary>
        /// A new Object is built on each read, so callers get a snapshot rather than a live view.
        /// Its keys must match the names the constructor looks up, or saved sections would not load
        /// back. The extra "#Type" entry holds the full type name and is not read by the
        /// constructor.
        /// </summary>
        public Object JsonObject
        {
            get
            {
                Object jsonObject = new Object();
                jsonObject.Set("#Type", this.GetType().FullName);
                jsonObject.Set("DailyCheckSettings", this.DailyCheckSettings);
                jsonObject.Set("DateAndTime", this.DateAndTime);
                jsonObject.Set("GlobalSettings", this.GlobalSettings);
                jsonObject.Set("PrinterSetup", this.PrinterSetup);
                jsonObject.Set("DeviceInfo", this.DeviceInfo);
                jsonObject.Set("PCToolSettings", this.PCToolSettings);
                jsonObject.Set("ValidationCheckSettings", this.ValidationCheckSettings);
                jsonObject.Set("PeopleSettings", this.PeopleSettings);
                jsonObject.Set("ProtocolSettings", this.ProtocolSettings);
                jsonObject.Set("VersionSettings", this.VersionSettings);
                jsonObject.Set("FitTestSettings", this.FitTestSettings);
                jsonObject.Set("FitCheckSettings", this.FitCheckSettings);
                return jsonObject;
            }
        }
    }
}
