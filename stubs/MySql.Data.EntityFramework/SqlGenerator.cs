// Stand-in for MySql.Data.EntityFramework: MySQL text for EF6 command trees. A query becomes SELECT statements
// nested as derived tables; a node joins the statement below it where SQL allows (a filter, projection, sort,
// skip/limit, distinct or group by on a statement that has none of what would have to come after it), otherwise
// that statement becomes a derived table. Covered: scans, filter, project, sort, skip, limit, distinct, inner and
// left joins, cross joins, group by with Count/Sum/Min/Max/Avg, Any/All (EXISTS), scalar subqueries, UNION ALL,
// IN, LIKE, CASE, CAST and the canonical string, date and math functions that LINQ maps to; inserts (the generated
// key read back through LAST_INSERT_ID()), updates and deletes. Not covered: APPLY (MySQL has no lateral join),
// full outer joins, inheritance and navigation (the entity maps have neither).
namespace MySql.Data.EntityFramework
{
    using System;
    using System.Collections.Generic;
    using System.Data.Entity.Core.Common.CommandTrees;
    using System.Data.Entity.Core.Metadata.Edm;
    using System.Globalization;
    using System.Linq;
    using MySql.Data.MySqlClient;

    internal class SqlGenerator
    {
        /// <summary>A value of a statement's output: its path in the EDM row ("" for a primitive, "Extent1.Id" in a join) and its SQL.</summary>
        private class Col
        {
            public string Path;
            public string Sql;
        }

        /// <summary>One SELECT statement being built; Output is what an enclosing node sees, as SQL valid inside this statement.</summary>
        private class Stmt
        {
            public string From;
            public List<Col> Output;
            public readonly List<string> Where = new List<string>();
            public List<string> GroupBy;
            public bool Grouped;
            public List<string> OrderBy;
            public string Limit;
            public string Skip;
            public bool Distinct;
        }

        private static readonly Dictionary<string, string> Functions = new Dictionary<string, string>
        {
            { "ToLower", "LOWER" }, { "ToUpper", "UPPER" }, { "Trim", "TRIM" }, { "LTrim", "LTRIM" }, { "RTrim", "RTRIM" },
            { "Length", "CHAR_LENGTH" }, { "Left", "LEFT" }, { "Right", "RIGHT" }, { "Substring", "SUBSTRING" },
            { "Replace", "REPLACE" }, { "Reverse", "REVERSE" }, { "Concat", "CONCAT" }, { "IndexOf", "LOCATE" },
            { "Year", "YEAR" }, { "Month", "MONTH" }, { "Day", "DAY" }, { "Hour", "HOUR" }, { "Minute", "MINUTE" },
            { "Second", "SECOND" }, { "TruncateTime", "DATE" }, { "CurrentDateTime", "NOW" }, { "CurrentUtcDateTime", "UTC_TIMESTAMP" },
            { "Abs", "ABS" }, { "Ceiling", "CEILING" }, { "Floor", "FLOOR" }, { "Round", "ROUND" }, { "Power", "POWER" },
            { "Truncate", "TRUNCATE" }, { "NewGuid", "UUID" },
            { "Count", "COUNT" }, { "BigCount", "COUNT" }, { "Sum", "SUM" }, { "Min", "MIN" }, { "Max", "MAX" }, { "Avg", "AVG" }
        };

        private static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>
        {
            { "AddYears", "YEAR" }, { "AddMonths", "MONTH" }, { "AddDays", "DAY" }, { "AddHours", "HOUR" },
            { "AddMinutes", "MINUTE" }, { "AddSeconds", "SECOND" }
        };

        private readonly Dictionary<string, List<Col>> _vars = new Dictionary<string, List<Col>>();
        private int _aliases;

        /// <summary>The values of the tree's constants, passed as parameters rather than written into the text.</summary>
        public readonly List<MySqlParameter> Parameters = new List<MySqlParameter>();

        public string Generate(DbCommandTree tree)
        {
            var query = tree as DbQueryCommandTree;
            if (query != null)
            {
                return query.Query.ResultType.EdmType is CollectionType ? ToSql(Rel(query.Query)) : "SELECT " + Scalar(query.Query);
            }
            var insert = tree as DbInsertCommandTree;
            if (insert != null)
            {
                var set = BindTarget(insert.Target);
                var clauses = insert.SetClauses.Cast<DbSetClause>().ToList();
                string sql = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", Table(insert.Target),
                    string.Join(", ", clauses.Select(c => Scalar(c.Property))), string.Join(", ", clauses.Select(c => Scalar(c.Value))));
                if (insert.Returning == null)
                {
                    return sql;
                }
                // The key is the value given for it, or the one the server generated for this insert.
                var keys = set.ElementType.KeyMembers.Select(k =>
                {
                    var given = clauses.FirstOrDefault(c => ((DbPropertyExpression)c.Property).Property.Name == k.Name);
                    // This stub matches the returned row by key alone, while the library's insert
                    // generator also requires row_count() > 0 before comparing the key with
                    // last_insert_id().
                    return Quote(k.Name) + " = " + (given != null ? Scalar(given.Value) : "LAST_INSERT_ID()");
                });
                return sql + ";\n" + Returning(insert.Returning, insert.Target, string.Join(" AND ", keys));
            }
            var update = tree as DbUpdateCommandTree;
            if (update != null)
            {
                BindTarget(update.Target);
                string where = Scalar(update.Predicate);
                string sql = string.Format("UPDATE {0} SET {1} WHERE {2}", Table(update.Target),
                    string.Join(", ", update.SetClauses.Cast<DbSetClause>().Select(c => Scalar(c.Property) + " = " + Scalar(c.Value))), where);
                return update.Returning == null ? sql : sql + ";\n" + Returning(update.Returning, update.Target, where);
            }
            var delete = tree as DbDeleteCommandTree;
            if (delete != null)
            {
                BindTarget(delete.Target);
                return string.Format("DELETE FROM {0} WHERE {1}", Table(delete.Target), Scalar(delete.Predicate));
            }
            throw new NotSupportedException("MySQL provider: " + tree.GetType().Name);
        }

        /// <summary>The columns of a changed table are named without an alias.</summary>
        private EntitySetBase BindTarget(DbExpressionBinding target)
        {
            var set = ((DbScanExpression)target.Expression).Target;
            _vars[target.VariableName] = set.ElementType.Members.OfType<EdmProperty>().Select(p => new Col { Path = p.Name, Sql = Quote(p.Name) }).ToList();
            return set;
        }

        /// <summary>EF reads the store-generated values back by column name.</summary>
        private string Returning(DbExpression returning, DbExpressionBinding target, string where)
        {
            return string.Format("SELECT {0} FROM {1} WHERE {2}",
                string.Join(", ", Flatten("", returning).Select(c => c.Sql + " AS " + Quote(c.Path))), Table(target), where);
        }

        private static string Table(DbExpressionBinding target)
        {
            return Table(((DbScanExpression)target.Expression).Target);
        }

        private static string Table(EntitySetBase set)
        {
            return Quote(set.Table ?? set.Name);
        }

        private static string Quote(string name)
        {
            return "`" + name.Replace("`", "``") + "`";
        }

        /// <summary>
        /// This stub names derived tables `t0`, `t1` and so on from one counter per generator,
        /// while the library's generator names its tables after the tree's variables, such as
        /// `Extent1` or `Project1`.
        /// </summary>
        private string NewAlias()
        {
            return Quote("t" + _aliases++);
        }

        private static string JoinPath(string prefix, string name)
        {
            return prefix.Length == 0 ? name : name.Length == 0 ? prefix : prefix + "." + name;
        }

        #region relational nodes

        private Stmt Rel(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Scan:
                    {
                        var set = ((DbScanExpression)e).Target;
                        string alias = NewAlias();
                        return new Stmt
                        {
                            From = Table(set) + " AS " + alias,
                            Output = set.ElementType.Members.OfType<EdmProperty>().Select(p => new Col { Path = p.Name, Sql = alias + "." + Quote(p.Name) }).ToList()
                        };
                    }
                case DbExpressionKind.Filter:
                    {
                        var f = (DbFilterExpression)e;
                        var s = Input(f.Input, x => !x.Grouped && x.Limit == null && x.Skip == null && !x.Distinct);
                        s.Where.Add(Scalar(f.Predicate));
                        return s;
                    }
                case DbExpressionKind.Project:
                    {
                        var p = (DbProjectExpression)e;
                        var s = Input(p.Input, x => !x.Distinct);
                        s.Output = Flatten("", p.Projection);
                        return s;
                    }
                case DbExpressionKind.Sort:
                    {
                        var o = (DbSortExpression)e;
                        var s = Input(o.Input, x => x.Limit == null && x.Skip == null && !x.Distinct);
                        s.OrderBy = o.SortOrder.Select(Sort).ToList();
                        return s;
                    }
                case DbExpressionKind.Skip:
                    {
                        var k = (DbSkipExpression)e;
                        var s = Input(k.Input, x => x.Limit == null && x.Skip == null && !x.Distinct);
                        s.OrderBy = k.SortOrder.Select(Sort).ToList();
                        s.Skip = Scalar(k.Count);
                        return s;
                    }
                case DbExpressionKind.Limit:
                    {
                        var l = (DbLimitExpression)e;
                        var s = Rel(l.Argument);
                        if (s.Limit != null)
                        {
                            s = Wrap(s);
                        }
                        s.Limit = Scalar(l.Limit);
                        return s;
                    }
                case DbExpressionKind.Distinct:
                    {
                        var s = Rel(((DbDistinctExpression)e).Argument);
                        if (s.Limit != null || s.Skip != null || s.Grouped || s.Distinct)
                        {
                            s = Wrap(s);
                        }
                        s.Distinct = true;
                        s.OrderBy = null;
                        return s;
                    }
                case DbExpressionKind.GroupBy:
                    return GroupBy((DbGroupByExpression)e);
                case DbExpressionKind.InnerJoin:
                case DbExpressionKind.LeftOuterJoin:
                    {
                        var j = (DbJoinExpression)e;
                        var output = new List<Col>();
                        string from = Source(j.Left, output) + (e.ExpressionKind == DbExpressionKind.InnerJoin ? " INNER JOIN " : " LEFT OUTER JOIN ")
                            + Source(j.Right, output) + " ON " + Scalar(j.JoinCondition);
                        return new Stmt { From = from, Output = output };
                    }
                case DbExpressionKind.CrossJoin:
                    {
                        var output = new List<Col>();
                        string from = string.Join(" CROSS JOIN ", ((DbCrossJoinExpression)e).Inputs.Select(i => Source(i, output)).ToList());
                        return new Stmt { From = from, Output = output };
                    }
                case DbExpressionKind.UnionAll:
                case DbExpressionKind.Intersect:
                case DbExpressionKind.Except:
                    {
                        var b = (DbBinaryExpression)e;
                        var left = Rel(b.Left);
                        string op = e.ExpressionKind == DbExpressionKind.UnionAll ? " UNION ALL " : e.ExpressionKind == DbExpressionKind.Intersect ? " INTERSECT " : " EXCEPT ";
                        string alias = NewAlias();
                        return new Stmt
                        {
                            From = "((" + ToSql(left) + ")" + op + "(" + ToSql(Rel(b.Right)) + ")) AS " + alias,
                            Output = left.Output.Select((c, i) => new Col { Path = c.Path, Sql = alias + ".`C" + (i + 1) + "`" }).ToList()
                        };
                    }
                case DbExpressionKind.NewInstance:
                    {
                        // A collection written out in the tree, e.g. the one-row table that Count() and Any() select from.
                        var rows = ((DbNewInstanceExpression)e).Arguments.Select(a => new Stmt { From = "DUAL", Output = Flatten("", a) }).ToList();
                        if (rows.Count == 0)
                        {
                            var none = new Stmt { From = "DUAL", Output = Nulls("", ((CollectionType)e.ResultType.EdmType).TypeUsage) };
                            none.Where.Add("1 = 0");
                            return none;
                        }
                        if (rows.Count == 1)
                        {
                            return rows[0];
                        }
                        string alias = NewAlias();
                        return new Stmt
                        {
                            From = "(" + string.Join(" UNION ALL ", rows.Select(ToSql)) + ") AS " + alias,
                            Output = rows[0].Output.Select((c, i) => new Col { Path = c.Path, Sql = alias + ".`C" + (i + 1) + "`" }).ToList()
                        };
                    }
                default:
                    throw new NotSupportedException("MySQL provider: " + e.ExpressionKind);
            }
        }

        private Stmt GroupBy(DbGroupByExpression g)
        {
            var s = Rel(g.Input.Expression);
            if (s.Grouped || s.Limit != null || s.Skip != null || s.Distinct)
            {
                s = Wrap(s);
            }
            _vars[g.Input.VariableName] = s.Output;
            _vars[g.Input.GroupVariableName] = s.Output;
            var keys = g.Keys.Select(Scalar).ToList();
            var values = keys.Concat(g.Aggregates.Select(a =>
            {
                var f = a as DbFunctionAggregate;
                if (f == null)
                {
                    throw new NotSupportedException("MySQL provider: " + a.GetType().Name);
                }
                return Function(f.Function.Name) + "(" + (f.Distinct ? "DISTINCT " : "") + string.Join(", ", f.Arguments.Select(Scalar)) + ")";
            })).ToList();
            var names = ((RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType).Properties;
            s.Output = values.Select((v, i) => new Col { Path = names[i].Name, Sql = v }).ToList();
            // A constant key would read as a column number in GROUP BY.
            s.GroupBy = g.Keys.Select((k, i) => k is DbConstantExpression || k is DbParameterReferenceExpression ? null : keys[i]).Where(k => k != null).ToList();
            s.Grouped = true;
            s.OrderBy = null;
            return s;
        }

        /// <summary>The statement of a binding's input, taken on when canMerge allows it, else as a derived table; the variable sees its output.</summary>
        private Stmt Input(DbExpressionBinding binding, Func<Stmt, bool> canMerge)
        {
            var s = Rel(binding.Expression);
            if (!canMerge(s))
            {
                s = Wrap(s);
            }
            _vars[binding.VariableName] = s.Output;
            return s;
        }

        /// <summary>A join operand: a table or a derived table; its columns join the output under the variable's name.</summary>
        private string Source(DbExpressionBinding binding, List<Col> output)
        {
            var s = Rel(binding.Expression);
            if (!(binding.Expression is DbScanExpression))
            {
                s = Wrap(s);
            }
            _vars[binding.VariableName] = s.Output;
            output.AddRange(s.Output.Select(c => new Col { Path = JoinPath(binding.VariableName, c.Path), Sql = c.Sql }));
            return s.From;
        }

        private Stmt Wrap(Stmt inner)
        {
            string alias = NewAlias();
            return new Stmt
            {
                From = "(" + ToSql(inner) + ") AS " + alias,
                Output = inner.Output.Select((c, i) => new Col { Path = c.Path, Sql = alias + ".`C" + (i + 1) + "`" }).ToList()
            };
        }

        private static string ToSql(Stmt s)
        {
            var sql = "SELECT " + (s.Distinct ? "DISTINCT " : "")
                + string.Join(", ", s.Output.Select((c, i) => c.Sql + " AS `C" + (i + 1) + "`"))
                + " FROM " + s.From;
            if (s.Where.Count > 0)
            {
                sql += " WHERE " + string.Join(" AND ", s.Where);
            }
            if (s.GroupBy != null && s.GroupBy.Count > 0)
            {
                sql += " GROUP BY " + string.Join(", ", s.GroupBy);
            }
            if (s.OrderBy != null && s.OrderBy.Count > 0)
            {
                sql += " ORDER BY " + string.Join(", ", s.OrderBy);
            }
            if (s.Limit != null || s.Skip != null)
            {
                sql += " LIMIT " + (s.Limit ?? "18446744073709551615") + (s.Skip != null ? " OFFSET " + s.Skip : "");
            }
            return sql;
        }

        private string Sort(DbSortClause clause)
        {
            return Scalar(clause.Expression) + (clause.Ascending ? " ASC" : " DESC");
        }

        /// <summary>The columns of a value: a primitive is one column, a row or entity one per primitive inside it.</summary>
        private List<Col> Flatten(string prefix, DbExpression e)
        {
            if (e.ResultType.EdmType is PrimitiveType)
            {
                return new List<Col> { new Col { Path = prefix, Sql = Scalar(e) } };
            }
            var instance = e as DbNewInstanceExpression;
            if (instance != null)
            {
                var members = ((StructuralType)e.ResultType.EdmType).Members.OfType<EdmProperty>().ToList();
                return instance.Arguments.SelectMany((a, i) => Flatten(JoinPath(prefix, members[i].Name), a)).ToList();
            }
            if (e is DbNullExpression)
            {
                return Nulls(prefix, e.ResultType);
            }
            string variable, path;
            if (TryPath(e, out variable, out path))
            {
                return _vars[variable].Where(c => path.Length == 0 || c.Path == path || c.Path.StartsWith(path + "."))
                    .Select(c => new Col { Path = JoinPath(prefix, c.Path.Substring(path.Length).TrimStart('.')), Sql = c.Sql }).ToList();
            }
            throw new NotSupportedException("MySQL provider: a " + e.ExpressionKind + " of type " + e.ResultType.EdmType.Name);
        }

        private static List<Col> Nulls(string prefix, TypeUsage type)
        {
            if (type.EdmType is PrimitiveType)
            {
                return new List<Col> { new Col { Path = prefix, Sql = "NULL" } };
            }
            return ((StructuralType)type.EdmType).Members.OfType<EdmProperty>().SelectMany(p => Nulls(JoinPath(prefix, p.Name), p.TypeUsage)).ToList();
        }

        private static bool TryPath(DbExpression e, out string variable, out string path)
        {
            var names = new List<string>();
            while (e.ExpressionKind == DbExpressionKind.Property)
            {
                var p = (DbPropertyExpression)e;
                names.Insert(0, p.Property.Name);
                e = p.Instance;
            }
            var reference = e as DbVariableReferenceExpression;
            variable = reference != null ? reference.VariableName : null;
            path = string.Join(".", names);
            return reference != null;
        }

        #endregion

        #region scalar expressions

        private string Scalar(DbExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Constant:
                    return Constant((DbConstantExpression)e);
                case DbExpressionKind.Null:
                    return "NULL";
                case DbExpressionKind.ParameterReference:
                    return "@" + ((DbParameterReferenceExpression)e).ParameterName;
                case DbExpressionKind.Property:
                case DbExpressionKind.VariableReference:
                    {
                        string variable, path;
                        if (TryPath(e, out variable, out path))
                        {
                            var col = _vars[variable].FirstOrDefault(c => c.Path == path);
                            if (col != null)
                            {
                                return col.Sql;
                            }
                        }
                        throw new NotSupportedException("MySQL provider: a reference to a value that is not a column");
                    }
                case DbExpressionKind.Equals: return Binary(e, " = ");
                case DbExpressionKind.NotEquals: return Binary(e, " <> ");
                case DbExpressionKind.LessThan: return Binary(e, " < ");
                case DbExpressionKind.LessThanOrEquals: return Binary(e, " <= ");
                case DbExpressionKind.GreaterThan: return Binary(e, " > ");
                case DbExpressionKind.GreaterThanOrEquals: return Binary(e, " >= ");
                case DbExpressionKind.And: return Binary(e, " AND ");
                case DbExpressionKind.Or: return Binary(e, " OR ");
                case DbExpressionKind.Not:
                    return "(NOT " + Scalar(((DbNotExpression)e).Argument) + ")";
                case DbExpressionKind.IsNull:
                    return "(" + Scalar(((DbIsNullExpression)e).Argument) + " IS NULL)";
                case DbExpressionKind.Like:
                    {
                        var l = (DbLikeExpression)e;
                        return "(" + Scalar(l.Argument) + " LIKE " + Scalar(l.Pattern)
                            + (l.Escape is DbNullExpression ? "" : " ESCAPE " + Scalar(l.Escape)) + ")";
                    }
                case DbExpressionKind.Plus: return Arithmetic(e, " + ");
                case DbExpressionKind.Minus: return Arithmetic(e, " - ");
                case DbExpressionKind.Multiply: return Arithmetic(e, " * ");
                case DbExpressionKind.Divide:
                    {
                        var kind = ((PrimitiveType)e.ResultType.EdmType).PrimitiveTypeKind;
                        bool integer = kind == PrimitiveTypeKind.Int16 || kind == PrimitiveTypeKind.Int32 || kind == PrimitiveTypeKind.Int64 || kind == PrimitiveTypeKind.Byte;
                        return Arithmetic(e, integer ? " DIV " : " / ");
                    }
                case DbExpressionKind.Modulo: return Arithmetic(e, " % ");
                case DbExpressionKind.UnaryMinus:
                    return "(-" + Scalar(((DbArithmeticExpression)e).Arguments[0]) + ")";
                case DbExpressionKind.Case:
                    {
                        var c = (DbCaseExpression)e;
                        return "(CASE" + string.Concat(c.When.Select((w, i) => " WHEN " + Scalar(w) + " THEN " + Scalar(c.Then[i])))
                            + " ELSE " + Scalar(c.Else) + " END)";
                    }
                case DbExpressionKind.Cast:
                    return Cast(((DbCastExpression)e).Argument, e.ResultType);
                case DbExpressionKind.Function:
                    return Function((DbFunctionExpression)e);
                case DbExpressionKind.In:
                    {
                        var i = (DbInExpression)e;
                        return "(" + Scalar(i.Item) + " IN (" + string.Join(", ", i.List.Select(Scalar)) + "))";
                    }
                case DbExpressionKind.Element:
                    return "(" + ToSql(Rel(((DbElementExpression)e).Argument)) + ")";
                case DbExpressionKind.IsEmpty:
                    return "(NOT EXISTS (" + ToSql(Rel(((DbIsEmptyExpression)e).Argument)) + "))";
                default:
                    throw new NotSupportedException("MySQL provider: " + e.ExpressionKind);
            }
        }

        private string Binary(DbExpression e, string op)
        {
            var b = (DbBinaryExpression)e;
            return "(" + Scalar(b.Left) + op + Scalar(b.Right) + ")";
        }

        private string Arithmetic(DbExpression e, string op)
        {
            return "(" + string.Join(op, ((DbArithmeticExpression)e).Arguments.Select(Scalar)) + ")";
        }

        /// <summary>Numbers and booleans are written as literals; text, dates and other values become parameters.</summary>
        private string Constant(DbConstantExpression c)
        {
            object v = c.Value;
            if (v is bool)
            {
                return (bool)v ? "1" : "0";
            }
            if (v is byte || v is sbyte || v is short || v is int || v is long || v is decimal)
            {
                return Convert.ToString(v, CultureInfo.InvariantCulture);
            }
            if (v is double || v is float)
            {
                return ((IFormattable)v).ToString("R", CultureInfo.InvariantCulture);
            }
            var p = new MySqlParameter { ParameterName = "cp__" + Parameters.Count, DbType = MySqlProviderServices.DbTypeOf(c.ResultType), Value = v };
            Parameters.Add(p);
            return "@" + p.ParameterName;
        }

        private string Cast(DbExpression argument, TypeUsage type)
        {
            string value = Scalar(argument);
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean:
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64:
                    return "CAST(" + value + " AS SIGNED)";
                case PrimitiveTypeKind.Decimal:
                    {
                        Facet precision, scale;
                        string size = type.Facets.TryGetValue("Precision", false, out precision) && precision.Value != null
                            && type.Facets.TryGetValue("Scale", false, out scale) && scale.Value != null
                            ? precision.Value + ", " + scale.Value : "65, 30";
                        return "CAST(" + value + " AS DECIMAL(" + size + "))";
                    }
                case PrimitiveTypeKind.Single:
                case PrimitiveTypeKind.Double:
                    return "(" + value + " + 0E0)";
                case PrimitiveTypeKind.String:
                    return "CAST(" + value + " AS CHAR)";
                case PrimitiveTypeKind.DateTime:
                    return "CAST(" + value + " AS DATETIME)";
                case PrimitiveTypeKind.Time:
                    return "CAST(" + value + " AS TIME)";
                default:
                    return value;
            }
        }

        private string Function(DbFunctionExpression f)
        {
            var args = f.Arguments.Select(Scalar).ToList();
            string name = f.Function.Name;
            if (f.Function.NamespaceName != "Edm")
            {
                return name + "(" + string.Join(", ", args) + ")";
            }
            switch (name)
            {
                case "Contains":
                    return "(LOCATE(" + args[1] + ", " + args[0] + ") > 0)";
                case "StartsWith":
                    return "(LOCATE(" + args[1] + ", " + args[0] + ") = 1)";
                case "EndsWith":
                    return "(RIGHT(" + args[0] + ", CHAR_LENGTH(" + args[1] + ")) = " + args[1] + ")";
                case "DiffDays":
                    return "DATEDIFF(" + args[1] + ", " + args[0] + ")";
            }
            if (DateParts.ContainsKey(name))
            {
                return "DATE_ADD(" + args[0] + ", INTERVAL " + args[1] + " " + DateParts[name] + ")";
            }
            return Function(name) + "(" + string.Join(", ", args) + ")";
        }

        private static string Function(string canonicalName)
        {
            string name;
            if (!Functions.TryGetValue(canonicalName, out name))
            {
                throw new NotSupportedException("MySQL provider: the function " + canonicalName);
            }
            return name;
        }

        #endregion
    }
}
