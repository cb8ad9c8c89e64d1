/*
 * Copies hand-over element DTOs from a response object into list properties of a view model by
 * reflection. For each target property, the source property of the same name is read, and the
 * first property of that value that is neither primitive nor string is taken as the container.
 * ConvertToModelByName then flattens the container's element properties into a new list of the
 * target property's type, which is assigned to the target. ConvertToUIViewModel_New handles only
 * target properties assignable to IEnumerable<RespondHandOverElementDTO>; ConvertToUIViewModel
 * tries every name match.
 */
using DtoMapDtoModel;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using LorveZo.DataTransportObject.HandOver;

namespace WpfClient.Modules.HandOver.ViewModule.ToolDtoToList
{
    public class DtoToList
    {
        /// <summary>
        /// targetType must be a concrete type with a parameterless constructor that implements
        /// IList&lt;RespondHandOverElementDTO&gt;; otherwise the as-cast yields null. Properties
        /// are visited in the order GetProperties returns: a RespondHandOverElementDTO property
        /// adds its value, a RespondCustomElementDTO property adds each of its Items, and
        /// properties of other types are ignored.
        /// </summary>
        private static IList<RespondHandOverElementDTO> ConvertToModelByName(Type targetType, object instanceValue)
        {
            IList<RespondHandOverElementDTO> tempColl = Activator.CreateInstance(targetType) as IList<RespondHandOverElementDTO>;
            foreach (var fieldInfo in instanceValue.GetType().GetProperties())
            {
                if (fieldInfo.PropertyType == typeof(RespondHandOverElementDTO))
                {
                    var tValue = fieldInfo.GetValue(instanceValue, null);
                    // A null element property is still added, as a null entry.
                    tempColl.Add(tValue as RespondHandOverElementDTO);
                }
                else if (fieldInfo.PropertyType == typeof(RespondCustomElementDTO))
                {
                    var tValue = fieldInfo.GetValue(instanceValue, null);
                    var ee = tValue as RespondCustomElementDTO;
                    // A null custom element, or one with null Items, contributes nothing.
                    if (ee != null && ee.Items != null)
                    {
                        foreach (var item in ee.Items)
                        {
                            tempColl.Add(item);
                        }
                    }
                }
            }
            return tempColl;
        }
        /// <summary>
        /// The ref parameter is never reassigned; only properties of the object it refers to are
        /// set.
        /// </summary>
        public static void ConvertToUIViewModel<TType>(object instance, ref TType targetInstance) where TType : class
        {
            if (targetInstance != null)
            {
                foreach (PropertyInfo fieldInfo in targetInstance.GetType().GetProperties())
                {
                    // A null source property value is skipped.
                    foreach (PropertyInfo poder in instance.GetType().GetProperties())
                    {
                        if (poder.Name == fieldInfo.Name)
                        {
                            object tValue = poder.GetValue(instance, null);
                            if (tValue == null) continue;
                            object tempInstance = null;
                            // The first property whose type is neither primitive nor string
                            // wins.
                            foreach (var item in tValue.GetType().GetProperties())
                            {
                                // IsPrimitive is false for decimal, DateTime and other structs, so
                                // a property of such a type is picked as the container if it comes
                                // before an object property.
                                if (!item.PropertyType.IsPrimitive && item.PropertyType != (typeof(string)))
                                {
                                    tempInstance = item.GetValue(tValue, null);
                                    break;
                                }
                            }
                            // When no container is found, the target property keeps its current
                            // value.
                            if (tempInstance != null)
                            {
                                var coll = ConvertToModelByName(fieldInfo.PropertyType, tempInstance);
                                
                                fieldInfo.SetValue(targetInstance, coll, null);
                            }
                        }
                    }
                }
            }
        }
        public static void ConvertToUIViewModel_New<TType>(object instance, ref TType targetInstance)
        {
            // Unlike the older overload, both null arguments are tolerated here, and a null
            // property value is skipped.
            if (instance!=null&&targetInstance!= null)
            {
                var coll=typeof(IEnumerable<RespondHandOverElementDTO>);
                foreach (PropertyInfo fieldInfo in targetInstance.GetType().GetProperties())
                {
                   
                    // Only target properties whose type can hold a sequence of
                    // RespondHandOverElementDTO go on to ConvertToModelByName; all other target
                    // properties are left untouched.
                    if (coll.IsAssignableFrom(fieldInfo.PropertyType))
                    {
                        foreach (PropertyInfo poder in instance.GetType().GetProperties())
                        {
                            if (poder.Name == fieldInfo.Name)
                            {
                                object tValue = poder.GetValue(instance, null);
                                if (tValue == null) continue;
                                object tempInstance = null;
                                foreach (var item in tValue.GetType().GetProperties())
                                {
                                    if (!item.PropertyType.IsPrimitive && item.PropertyType != (typeof(string)))
                                    {
                                        tempInstance = item.GetValue(tValue, null);
                                        break;
                                    }
                                }
                                if (tempInstance != null)
                                {
                                    // A new list replaces any previous value of the property;
                                    // nothing is merged into the old one.
                                    var collect= ConvertToModelByName(fieldInfo.PropertyType, tempInstance);
                                    fieldInfo.SetValue(targetInstance, collect, null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
