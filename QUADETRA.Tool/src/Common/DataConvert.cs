/*
 * Turns DataTable rows into new instances of T by reflection: each public property that carries a
 * DataFieldAttribute gets the value of the column the attribute names. ToList and
 * ToObservableCollection both build every item through ToEntity and keep the row order.
 */
using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LorveZo.Tool.Common
{
    public static class DataConvert<T> where T : new()
    {

        public static List<T> ToList(DataTable dt)
        {

            List<T> list = new List<T>(dt.Rows.Count);

            list.AddRange(from DataRow dr in dt.Rows select ToEntity(dr));

            return list;
        }


        public static System.Collections.ObjectModel.ObservableCollection<T> ToObservableCollection(DataTable dt)
        {


            System.Collections.ObjectModel.ObservableCollection<T> list = new System.Collections.ObjectModel.ObservableCollection<T>();

            foreach (T item in from DataRow dr in dt.Rows select ToEntity(dr))
            {

                list.Add(item);
            }

            return list;
        }


        /// <summary>
        /// Properties without the attribute, and those whose column is absent from the row's table,
        /// keep the values that the parameterless constructor gave them.
        /// </summary>
        public static T ToEntity(DataRow dr)
        {

            T entity = new T();


            Type t = typeof(T);

            MemberInfo[] pArray = t.GetMembers();


            foreach (var p in pArray)
            {

                if (p.MemberType != System.Reflection.MemberTypes.Property)
                {
                    continue;
                }

                var attrs = p.GetCustomAttributes(typeof(DataFieldAttribute), false);

                foreach (var attr in attrs)
                {

                    DataFieldAttribute attribute = attr as DataFieldAttribute;

                    if (attribute == null)
                    {
                        continue;
                    }

                    var property = t.GetProperty(p.Name);

                    if (dr.Table.Columns.Contains(attribute.ColumnName))
                    {

                        object value = dr[attribute.ColumnName];
                        // A DateTime bound to a string property is formatted with the invariant
                        // culture (month/day/year with 24-hour time), so the text does not depend
                        // on the machine's regional settings.
                        if (value is DateTime && property.PropertyType == typeof(string))
                        {
                            property.SetValue(entity, ((DateTime)value).ToString(System.Globalization.DateTimeFormatInfo.InvariantInfo), null);
                        }
                        else
                        {
                            // Other values go through Convert.ChangeType. A NULL column arrives as
                            // DBNull, which becomes an empty string for a string property but
                            // throws for numeric or nullable ones, and that exception propagates
                            // out of ToList or ToObservableCollection.
                            property.SetValue(entity, Convert.ChangeType(value, property.PropertyType), null);
                        }


                    }
                }

            }


            return entity;
        }

    }


    /// <summary>
    /// Applies only to properties. ToEntity matches ColumnName with DataColumnCollection.Contains,
    /// which falls back to a case-insensitive match, so the column's casing need not be exact.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataFieldAttribute : Attribute
    {
        public string ColumnName { get; set; }

        public DataFieldAttribute(string columnName)
        {
            ColumnName = columnName;
        }
    }

}
