namespace LorveZo.Service.Core
{
    /// <summary>
    /// 名称--值 对（生成SQL时的 列名--参数值）
    /// </summary>
    public class Kv<TName, TValue>
    {
        public Kv(TName name, TValue value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Private setters fix Name and Value at construction; the derived form adds Key without
        /// changing them.
        /// </summary>
        public TName Name { get; private set; }

        public TValue Value { get; private set; }
    }

    /// <summary>
    /// 序号--名称--值（生成SQL时的 参数序号--列名--参数值）
    /// </summary>
    public class Kv<TKey, TName, TValue> : Kv<TName, TValue>
    {
        public Kv(TKey key, TName name, TValue value)
            : base(name, value)
        {
            Key = key;
        }

        public TKey Key { get; private set; }
    }
}
