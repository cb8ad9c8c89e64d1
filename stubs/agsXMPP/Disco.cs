// Plain stand-in for agsXMPP: the service discovery and entity capability data a client announces.
using System.Collections.Generic;

namespace agsXMPP.protocol.iq.disco
{
    /// <summary>An identity: category, type and name.</summary>
    public class DiscoIdentity
    {
        public DiscoIdentity(string type, string name, string category)
        {
            Type = type;
            Name = name;
            Category = category;
        }

        public string Type { get; private set; }

        public string Name { get; private set; }

        public string Category { get; private set; }
    }

    /// <summary>A supported protocol feature, named by its namespace.</summary>
    public class DiscoFeature
    {
        public DiscoFeature(string var)
        {
            Var = var;
        }

        public string Var { get; private set; }
    }

    /// <summary>The identities and features the client announces.</summary>
    public class DiscoInfo
    {
        private readonly List<DiscoIdentity> identities = new List<DiscoIdentity>();
        private readonly List<DiscoFeature> features = new List<DiscoFeature>();

        public void AddIdentity(DiscoIdentity identity)
        {
            identities.Add(identity);
        }

        public void AddFeature(DiscoFeature feature)
        {
            features.Add(feature);
        }
    }
}

namespace agsXMPP.protocol.extensions.caps
{
    /// <summary>The entity capabilities announced with presence.</summary>
    public class Capabilities
    {
        public string Node { get; set; }
    }
}
