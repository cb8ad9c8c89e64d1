using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using LorveZo.DataTransportObject.FastFood;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace DtoMapDtoModel
{
    /// <summary>
    /// 此类是使用TypeDescriptor类为非自动生成类增加自定义元数据。
    /// </summary>
    public static class ValidationExtension
    {
        private static readonly HashSet<System.Tuple<System.Type, System.Type>> registeredProviders =
            new HashSet<System.Tuple<System.Type, System.Type>>();

        private static void RegisterMetadata(System.Type objType, System.Type metadataType)
        {
            lock (registeredProviders)
            {
                if (registeredProviders.Add(System.Tuple.Create(objType, metadataType)))
                    TypeDescriptor.AddProviderTransparent(
                        new AssociatedMetadataTypeTypeDescriptionProvider(objType, metadataType), objType);
            }
        }

        /// <summary>
        /// Validate the specified property and return an error message
        /// </summary>
        public static string ValidateProperty<MetadataType>(this object obj, string propertyName)
        {
            // Null or empty name counts as valid rather than as an error.
            if (string.IsNullOrEmpty(propertyName))
                return string.Empty;

            System.Type objType = obj.GetType();

            // When obj is not itself the metadata type, the metadata class's attributes are
            // attached to obj's type so Validator sees them. The provider is added once per type pair.
            if (objType != typeof(MetadataType))
            {
                // apply the meta data to the class
                RegisterMetadata(objType, typeof(MetadataType));

            }

            // Throws if propertyName is not a public property of obj's runtime type.
            object value = objType.GetProperty(
                                        propertyName).GetValue(obj, null);

            ValidationContext vc = new ValidationContext(obj, null, null);
            vc.MemberName = propertyName;

            List<ValidationResult> results = new List<ValidationResult>();
            Validator.TryValidateProperty(value, vc, results);

            // Only the first failure message is returned; further errors for the property are
            // dropped.
            if (results.Any())
            {
                // return the error message
                return results.First().ErrorMessage;
            }
            else
              return string.Empty;
        }

        public static bool IsPropertyValid<Metadata>(this object obj, object value, ref Dictionary<string, string> errors, [CallerMemberName] string propertyName = null)
        {
            // Registers the metadata type once per type pair, as ValidateProperty does when the types
            // differ.
            RegisterMetadata(obj.GetType(), typeof(Metadata));

            ValidationContext vc = new ValidationContext(obj, null, null);
            vc.MemberName = propertyName;
            var results = new List<ValidationResult>();
            Validator.TryValidateProperty(value, vc, results);

            // A null dictionary is created only when there is at least one error, so on success a
            // null stays null.
            if(results.Count > 0 && errors == null )
                errors = new Dictionary<string, string>(results.Count);

            foreach( var result in results)
            {
                // Add throws on a member name already present in the dictionary.
                errors.Add(result.MemberNames.First(), result.ErrorMessage);
            }

            if (results.Count > 0)
                return false;
            else
                return true;
        }
    }
    
}
