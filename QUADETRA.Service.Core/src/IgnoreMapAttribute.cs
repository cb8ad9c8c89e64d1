/*
 * Marker attribute with no data, allowed only on classes.
 */
using System;
namespace LorveZo.Service.Core
{
   [AttributeUsage(AttributeTargets.Class)]
   public class IgnoreMapAttribute : Attribute
    {
       public IgnoreMapAttribute() { }
    }
}
