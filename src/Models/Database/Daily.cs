using System;
using MaskFit.Common;
using MaskFit.Models.Json;
using Object = MaskFit.Models.Json.Object;

namespace MaskFit.Models.Database
{
    /// <summary>
    /// One daily (validation) check record. The JSON constructor checks only #Type; every other
    /// field gets a default instead of being rejected.
    /// </summary>
    public class Daily : ObjectConvertible
    {
        //データベースの table name
        public const string ListKey = "Daily_Data";

        //各フィールドのラベル
        public const string DateKey = "Date";
        public const string N95CompliantKey = "N95Compliant";
        public const string ParticleKey = "Particle";
        public const string ZeroKey = "Zero";
        public const string MaximumFitFactorKey = "MaximumFitFactor";
        public const string PassKey = "Pass";

        //各データのプロパティ
        /// <summary>
        /// "yyyy-MM-dd HH:mm:ss". Never null: Database.HasDaily matches it with StartsWith.
        /// </summary>
        public string Date { get; set; }
        public bool N95Compliant { get; set; }
        public double Particle { get; set; }
        public double Zero { get; set; }
        public double MaximumFitFactor { get; set; }
        public bool Pass { get; set; }

        public Object JsonObject
        {
            get
            {
                var obj = new Object();
                obj.Set("#Type", this.GetType().FullName);
                obj.Set(DateKey, this.Date);
                obj.Set(N95CompliantKey, this.N95Compliant);
                obj.Set(ParticleKey, this.Particle);
                obj.Set(ZeroKey, this.Zero);
                obj.Set(MaximumFitFactorKey, this.MaximumFitFactor);
                obj.Set(PassKey, this.Pass);
                return obj;
            }
        }

        public Daily()
        {
            this.Date = "";
        }

        public Daily(Object jObj)
        {
            //base
            {
                var type = jObj["#Type"].AsString;
                if (this.GetType().FullName != type)
                {
                    throw new ArgumentException("Invalid", "#Type");
                }
            }

            // A missing or malformed date becomes "", and missing values become 0 or false.
            var date = Utils.CapDateTime(jObj[DateKey].AsString, "");
            var n95Compliant = jObj[N95CompliantKey].AsBool ?? false;
            var particle = jObj[ParticleKey].AsDouble ?? 0.0;
            var zero = jObj[ZeroKey].AsDouble ?? 0.0;
            var maximumFitFactor = jObj[MaximumFitFactorKey].AsDouble ?? 0.0;
            var pass = jObj[PassKey].AsBool ?? false;

            this.Date = date;
            this.N95Compliant = n95Compliant;
            this.Particle = particle;
            this.Zero = zero;
            this.MaximumFitFactor = maximumFitFactor;
            this.Pass = pass;
        }
    }
}
