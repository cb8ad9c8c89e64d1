// Stand-in for MySql.Data.EntityFramework: EF6's provider services for the invariant name MySql.Data.MySqlClient.
// EF6 hands it the command trees of LINQ queries and of SaveChanges; it answers with MySqlCommands (MySql.Data)
// whose text SqlGenerator writes. SqlQuery/ExecuteSqlCommand do not come here: EF6 runs their text as given.
namespace MySql.Data.EntityFramework
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.Entity.Core.Common;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using MySql.Data.MySqlClient;

    /// <summary>Registered in the entityFramework/providers section of the program's config.</summary>
    public class MySqlProviderServices : DbProviderServices
    {
        public static readonly MySqlProviderServices Instance = new MySqlProviderServices();

        private static readonly MySqlProviderManifest Manifest = new MySqlProviderManifest();

        /// <summary>One manifest serves every server version, so no connection is opened for the token.</summary>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            return "MySQL";
        }

        protected override DbProviderManifest GetDbProviderManifest(string manifestToken)
        {
            return Manifest;
        }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var generator = new SqlGenerator();
            string sql = generator.Generate(commandTree);
            var parameters = new List<MySqlParameter>();
            foreach (var p in commandTree.Parameters)
            {
                parameters.Add(new MySqlParameter { ParameterName = p.Key, DbType = DbTypeOf(p.Value) });
            }
            parameters.AddRange(generator.Parameters);
            return new MySqlCommandDefinition(sql, parameters);
        }

        internal static DbType DbTypeOf(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return DbType.Boolean;
                case PrimitiveTypeKind.Byte: return DbType.Byte;
                case PrimitiveTypeKind.Int16: return DbType.Int16;
                case PrimitiveTypeKind.Int32: return DbType.Int32;
                case PrimitiveTypeKind.Int64: return DbType.Int64;
                case PrimitiveTypeKind.Single: return DbType.Single;
                case PrimitiveTypeKind.Double: return DbType.Double;
                case PrimitiveTypeKind.Decimal: return DbType.Decimal;
                case PrimitiveTypeKind.DateTime: return DbType.DateTime;
                case PrimitiveTypeKind.Time: return DbType.Time;
                case PrimitiveTypeKind.Guid: return DbType.Guid;
                case PrimitiveTypeKind.Binary: return DbType.Binary;
                default: return DbType.String;
            }
        }

        /// <summary>The SQL of one command tree with its parameters; each CreateCommand gives a fresh MySqlCommand.</summary>
        private class MySqlCommandDefinition : DbCommandDefinition
        {
            private readonly string _sql;
            private readonly List<MySqlParameter> _parameters;

            public MySqlCommandDefinition(string sql, List<MySqlParameter> parameters)
            {
                _sql = sql;
                _parameters = parameters;
            }

            public override DbCommand CreateCommand()
            {
                var command = new MySqlCommand(_sql);
                foreach (var p in _parameters)
                {
                    command.Parameters.Add(new MySqlParameter { ParameterName = p.ParameterName, DbType = p.DbType, Value = p.Value });
                }
                return command;
            }
        }
    }
}
