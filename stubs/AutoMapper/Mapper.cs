// Stand-in for AutoMapper's old static API: Mapper.CreateMap<TSource, TDestination>() (with AfterMap),
// Mapper.Map in its generic and in-place forms, and Mapper.DynamicMap. Maps copy every writable destination
// property from the source property of the same name (ignoring case): assignable values as they are, strings
// through ToString, enums and primitives converted, nested objects and collections through the maps created
// for their types (DynamicMap creates missing ones on the way).
namespace AutoMapper
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>Fluent configuration of one map.</summary>
    public interface IMappingExpression<TSource, TDestination>
    {
        /// <summary>Runs <paramref name="afterFunction"/> with the source and destination after the members are mapped.</summary>
        IMappingExpression<TSource, TDestination> AfterMap(Action<TSource, TDestination> afterFunction);
    }

    /// <summary>Thrown when a value cannot be mapped.</summary>
    [Serializable]
    public class AutoMapperMappingException : Exception
    {
        public AutoMapperMappingException(string message) : base(message)
        {
        }

        public AutoMapperMappingException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }

    /// <summary>The process-wide maps and the mapping entry points.</summary>
    public static class Mapper
    {
        private static readonly Dictionary<KeyValuePair<Type, Type>, TypeMap> typeMaps = new Dictionary<KeyValuePair<Type, Type>, TypeMap>();

        /// <summary>Creates (or returns the existing) map from TSource to TDestination.</summary>
        public static IMappingExpression<TSource, TDestination> CreateMap<TSource, TDestination>()
        {
            return new MappingExpression<TSource, TDestination>(GetOrCreateTypeMap(typeof(TSource), typeof(TDestination)));
        }

        /// <summary>Maps <paramref name="source"/> by its run-time type to a new TDestination.</summary>
        public static TDestination Map<TDestination>(object source)
        {
            return (TDestination)new MappingContext(false).Map(source, source == null ? typeof(object) : source.GetType(), typeof(TDestination), null);
        }

        /// <summary>Maps <paramref name="source"/> to a new TDestination.</summary>
        public static TDestination Map<TSource, TDestination>(TSource source)
        {
            return (TDestination)new MappingContext(false).Map(source, SourceType(source, typeof(TSource)), typeof(TDestination), null);
        }

        /// <summary>Copies <paramref name="source"/> into the existing <paramref name="destination"/> and returns it.</summary>
        public static TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
        {
            var destinationType = destination == null ? typeof(TDestination) : destination.GetType();
            return (TDestination)new MappingContext(false).Map(source, SourceType(source, typeof(TSource)), destinationType, destination);
        }

        /// <summary>Maps to a new TDestination, creating the maps it needs from the run-time types.</summary>
        public static TDestination DynamicMap<TDestination>(object source)
        {
            return (TDestination)new MappingContext(true).Map(source, source == null ? typeof(object) : source.GetType(), typeof(TDestination), null);
        }

        /// <summary>Copies into the existing destination, creating the maps it needs from the run-time types.</summary>
        public static void DynamicMap(object source, object destination)
        {
            if (source == null || destination == null)
            {
                return;
            }
            new MappingContext(true).Map(source, source.GetType(), destination.GetType(), destination);
        }

        internal static TypeMap GetOrCreateTypeMap(Type sourceType, Type destinationType)
        {
            lock (typeMaps)
            {
                TypeMap map;
                var key = new KeyValuePair<Type, Type>(sourceType, destinationType);
                if (!typeMaps.TryGetValue(key, out map))
                {
                    map = new TypeMap(sourceType, destinationType);
                    typeMaps[key] = map;
                }
                return map;
            }
        }

        /// <summary>
        /// The map for the source type or, failing that, for one of its base types or interfaces (so that, for
        /// example, a proxy subclass of a mapped entity uses the entity's map); the destination type's base types
        /// are tried the same way.
        /// </summary>
        internal static TypeMap FindTypeMap(Type sourceType, Type destinationType)
        {
            lock (typeMaps)
            {
                TypeMap map;
                var sourceTypes = new List<Type>();
                for (var type = sourceType; type != null; type = type.BaseType)
                {
                    sourceTypes.Add(type);
                }
                sourceTypes.AddRange(sourceType.GetInterfaces());
                for (var target = destinationType; target != null && target != typeof(object); target = target.BaseType)
                {
                    foreach (var type in sourceTypes)
                    {
                        if (typeMaps.TryGetValue(new KeyValuePair<Type, Type>(type, target), out map))
                        {
                            return map;
                        }
                    }
                }
                return null;
            }
        }

        private static Type SourceType(object source, Type declaredType)
        {
            return source == null ? declaredType : source.GetType();
        }
    }

    /// <summary>One source/destination pair with its after-map actions.</summary>
    internal sealed class TypeMap
    {
        private readonly List<Action<object, object>> afterMapActions = new List<Action<object, object>>();

        public TypeMap(Type sourceType, Type destinationType)
        {
            this.SourceType = sourceType;
            this.DestinationType = destinationType;
        }

        public Type SourceType { get; private set; }

        public Type DestinationType { get; private set; }

        public void AddAfterMap(Action<object, object> action)
        {
            lock (this.afterMapActions)
            {
                this.afterMapActions.Add(action);
            }
        }

        public void RunAfterMap(object source, object destination)
        {
            List<Action<object, object>> actions;
            lock (this.afterMapActions)
            {
                actions = this.afterMapActions.ToList();
            }
            foreach (var action in actions)
            {
                action(source, destination);
            }
        }
    }

    internal sealed class MappingExpression<TSource, TDestination> : IMappingExpression<TSource, TDestination>
    {
        private readonly TypeMap typeMap;

        public MappingExpression(TypeMap typeMap)
        {
            this.typeMap = typeMap;
        }

        public IMappingExpression<TSource, TDestination> AfterMap(Action<TSource, TDestination> afterFunction)
        {
            this.typeMap.AddAfterMap((s, d) => afterFunction((TSource)s, (TDestination)d));
            return this;
        }
    }

    /// <summary>One Map call: its objects already mapped (so cycles end) and whether missing maps are created.</summary>
    internal sealed class MappingContext
    {
        private readonly bool createMissingMaps;
        private readonly Dictionary<KeyValuePair<object, Type>, object> mapped = new Dictionary<KeyValuePair<object, Type>, object>(new ReferenceKeyComparer());

        public MappingContext(bool createMissingMaps)
        {
            this.createMissingMaps = createMissingMaps;
        }

        /// <summary>Maps a value to <paramref name="destinationType"/>, into <paramref name="destination"/> when one is given.</summary>
        public object Map(object source, Type sourceType, Type destinationType, object destination)
        {
            var targetType = Nullable.GetUnderlyingType(destinationType) ?? destinationType;
            if (source == null)
            {
                if (IsCollection(destinationType))
                {
                    return this.MapCollection(new object[0], destinationType, null);
                }
                return destinationType.IsValueType && targetType == destinationType ? Activator.CreateInstance(destinationType) : null;
            }
            var typeMap = Mapper.FindTypeMap(sourceType, destinationType);
            if (typeMap != null)
            {
                return this.MapObject(typeMap, source, destination, destinationType.IsAbstract ? typeMap.DestinationType : destinationType);
            }
            if (targetType == typeof(string))
            {
                return source.ToString();
            }
            if (IsCollection(destinationType) && source is IEnumerable && !(source is string))
            {
                return this.MapCollection((IEnumerable)source, destinationType, source);
            }
            if (targetType.IsInstanceOfType(source))
            {
                return source;
            }
            if (targetType.IsEnum)
            {
                return source is string
                    ? Enum.Parse(targetType, (string)source, true)
                    : Enum.ToObject(targetType, Convert.ChangeType(source, Enum.GetUnderlyingType(targetType), CultureInfo.InvariantCulture));
            }
            if (source is IConvertible && typeof(IConvertible).IsAssignableFrom(targetType))
            {
                try
                {
                    return Convert.ChangeType(source, targetType, CultureInfo.InvariantCulture);
                }
                catch (Exception ex)
                {
                    throw new AutoMapperMappingException(string.Format("Cannot convert {0} to {1}.", sourceType, destinationType), ex);
                }
            }
            if (this.createMissingMaps && !IsCollection(destinationType) && !targetType.IsValueType && !targetType.IsAbstract)
            {
                return this.MapObject(Mapper.GetOrCreateTypeMap(sourceType, destinationType), source, destination, destinationType);
            }
            throw new AutoMapperMappingException(string.Format(
                "Missing type map configuration or unsupported mapping: {0} -> {1}.", sourceType, destinationType));
        }

        private object MapObject(TypeMap typeMap, object source, object destination, Type destinationType)
        {
            var cacheKey = new KeyValuePair<object, Type>(source, destinationType);
            object done;
            if (destination == null && this.mapped.TryGetValue(cacheKey, out done))
            {
                return done;
            }
            if (destination == null)
            {
                destination = Activator.CreateInstance(destinationType, true);
            }
            this.mapped[cacheKey] = destination;
            // Source and destination properties are paired only by matching name (ignoring case),
            // whereas AutoMapper also flattens, filling a destination property such as
            // CustomerName from Customer.Name, and reads parameterless Get methods, such as
            // GetTotal for Total.
            var sourceProperties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.First(), StringComparer.OrdinalIgnoreCase);
            var destinationProperties = destination.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name)
                .Select(g => g.First());
            foreach (var property in destinationProperties)
            {
                PropertyInfo sourceProperty;
                if (!sourceProperties.TryGetValue(property.Name, out sourceProperty))
                {
                    continue;
                }
                var value = sourceProperty.GetValue(source, null);
                try
                {
                    property.SetValue(destination, this.Map(value, value == null ? sourceProperty.PropertyType : value.GetType(), property.PropertyType, null), null);
                }
                catch (AutoMapperMappingException ex)
                {
                    throw new AutoMapperMappingException(string.Format(
                        "Mapping {0} -> {1}, member {2}: {3}", typeMap.SourceType, typeMap.DestinationType, property.Name, ex.Message), ex);
                }
            }
            typeMap.RunAfterMap(source, destination);
            return destination;
        }

        /// <summary>
        /// A new collection of <paramref name="destinationType"/> holding each item mapped to the element type.
        /// A collection type that cannot be filled item by item (a dictionary, say) takes the source itself when
        /// it is of that type.
        /// </summary>
        private object MapCollection(IEnumerable source, Type destinationType, object original)
        {
            var elementType = GetElementType(destinationType);
            var items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
            foreach (var item in source)
            {
                items.Add(this.Map(item, item == null ? typeof(object) : item.GetType(), elementType, null));
            }
            if (destinationType.IsArray)
            {
                var array = Array.CreateInstance(elementType, items.Count);
                items.CopyTo(array, 0);
                return array;
            }
            if (destinationType.IsAssignableFrom(items.GetType()))
            {
                return items;
            }
            var add = destinationType.GetMethod("Add", new[] { elementType });
            // A dictionary destination has no Add taking a single key/value pair, so it lands here
            // and gets the source instance itself, or null when the source is not of that type,
            // whereas AutoMapper builds a new dictionary from the mapped keys and values.
            if (add == null || destinationType.IsAbstract)
            {
                return destinationType.IsInstanceOfType(original) ? original : null;
            }
            var collection = Activator.CreateInstance(destinationType);
            foreach (var item in items)
            {
                add.Invoke(collection, new[] { item });
            }
            return collection;
        }

        private static bool IsCollection(Type type)
        {
            return type != typeof(string) && typeof(IEnumerable).IsAssignableFrom(type) && GetElementType(type) != null;
        }

        private static Type GetElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            var enumerable = type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                ? type
                : type.GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>));
            return enumerable == null ? null : enumerable.GetGenericArguments()[0];
        }

        private sealed class ReferenceKeyComparer : IEqualityComparer<KeyValuePair<object, Type>>
        {
            public bool Equals(KeyValuePair<object, Type> x, KeyValuePair<object, Type> y)
            {
                return ReferenceEquals(x.Key, y.Key) && x.Value == y.Value;
            }

            public int GetHashCode(KeyValuePair<object, Type> obj)
            {
                return RuntimeHelpers.GetHashCode(obj.Key) ^ obj.Value.GetHashCode();
            }
        }
    }
}
