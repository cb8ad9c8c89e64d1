// Stand-in for MySql.Data.EntityFramework: the provider manifest, mapping the EDM types of the entity maps (038:
// int, long, bool, float, double, decimal, DateTime, TimeSpan, string with or without a maximum length) to MySQL
// column types and back. The types are read from ProviderManifest.xml.
namespace MySql.Data.EntityFramework
{
    using System;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Text;
    using System.Xml;

    /// <summary>MySQL column types for EF6: varchar(n) or longtext for strings, decimal(p,s), datetime, time ...</summary>
    public class MySqlProviderManifest : DbXmlEnabledProviderManifest
    {
        public MySqlProviderManifest()
            : base(XmlReader.Create(typeof(MySqlProviderManifest).Assembly.GetManifestResourceStream("MySql.Data.EntityFramework.ProviderManifest.xml")))
        {
        }

        /// <summary>The column type EF's model gives a property of the given EDM type.</summary>
        public override TypeUsage GetStoreType(TypeUsage edmType)
        {
            var kind = ((PrimitiveType)edmType.EdmType).PrimitiveTypeKind;
            switch (kind)
            {
                case PrimitiveTypeKind.String:
                    int? maxLength = FacetValue(edmType, "MaxLength");
                    return maxLength.HasValue && maxLength.Value <= 65535
                        ? TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["varchar"], true, false, maxLength.Value)
                        : TypeUsage.CreateStringTypeUsage(StoreTypeNameToStorePrimitiveType["longtext"], true, false);
                case PrimitiveTypeKind.Decimal:
                    return TypeUsage.CreateDecimalTypeUsage(StoreTypeNameToStorePrimitiveType["decimal"],
                        (byte)(FacetValue(edmType, "Precision") ?? 18), (byte)(FacetValue(edmType, "Scale") ?? 2));
                default:
                    string name = StoreTypeName(kind);
                    if (name == null)
                    {
                        throw new NotSupportedException("MySQL provider: no column type for " + kind);
                    }
                    return TypeUsage.CreateDefaultTypeUsage(StoreTypeNameToStorePrimitiveType[name]);
            }
        }

        /// <summary>The EDM type of a column type, with its length or precision.</summary>
        public override TypeUsage GetEdmType(TypeUsage storeType)
        {
            var edm = StoreTypeNameToEdmPrimitiveType[storeType.EdmType.Name];
            switch (storeType.EdmType.Name)
            {
                case "varchar":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false, FacetValue(storeType, "MaxLength") ?? 255);
                case "longtext":
                    return TypeUsage.CreateStringTypeUsage(edm, true, false);
                case "decimal":
                    return TypeUsage.CreateDecimalTypeUsage(edm, (byte)(FacetValue(storeType, "Precision") ?? 18), (byte)(FacetValue(storeType, "Scale") ?? 2));
                default:
                    return TypeUsage.CreateDefaultTypeUsage(edm);
            }
        }

        protected override XmlReader GetDbInformation(string informationType)
        {
            return null;
        }

        /// <summary>LIKE patterns built by EF from Contains/StartsWith/EndsWith escape with '~'.</summary>
        public override bool SupportsEscapingLikeArgument(out char escapeCharacter)
        {
            escapeCharacter = '~';
            return true;
        }

        public override string EscapeLikeArgument(string argument)
        {
            var sb = new StringBuilder(argument.Length);
            foreach (char c in argument)
            {
                if (c == '~' || c == '%' || c == '_')
                {
                    sb.Append('~');
                }
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>A local list's Contains becomes "x IN (...)".</summary>
        public override bool SupportsInExpression()
        {
            return true;
        }

        private static string StoreTypeName(PrimitiveTypeKind kind)
        {
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Int32: return "int";
                case PrimitiveTypeKind.Int64: return "bigint";
                case PrimitiveTypeKind.Single: return "float";
                case PrimitiveTypeKind.Double: return "double";
                case PrimitiveTypeKind.DateTime: return "datetime";
                case PrimitiveTypeKind.Time: return "time";
                default: return null;
            }
        }

        private static int? FacetValue(TypeUsage type, string facetName)
        {
            Facet facet;
            if (type.Facets.TryGetValue(facetName, false, out facet) && facet.Value != null && !facet.IsUnbounded)
            {
                return Convert.ToInt32(facet.Value);
            }
            return null;
        }
    }
}
