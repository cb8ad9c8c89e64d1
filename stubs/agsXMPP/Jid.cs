// Plain stand-in for agsXMPP: Jid, an XMPP address user@server/resource.
using System;

namespace agsXMPP
{
    /// <summary>An XMPP address: user@server/resource, user and resource optional.</summary>
    public class Jid
    {
        /// <summary>
        /// Splits the string at the first slash, then at the first at sign, with no validation or
        /// case folding, unlike agsXMPP's Jid, which applies stringprep to the parts.
        /// </summary>
        public Jid(string jid)
        {
            if (jid == null)
            {
                throw new ArgumentNullException("jid");
            }
            string rest = jid;
            int slash = rest.IndexOf('/');
            if (slash >= 0)
            {
                Resource = rest.Substring(slash + 1);
                rest = rest.Substring(0, slash);
            }
            int at = rest.IndexOf('@');
            if (at >= 0)
            {
                User = rest.Substring(0, at);
                rest = rest.Substring(at + 1);
            }
            Server = rest;
        }

        public string User { get; private set; }

        public string Server { get; private set; }

        public string Resource { get; private set; }

        public override string ToString()
        {
            string bare = string.IsNullOrEmpty(User) ? Server : User + "@" + Server;
            return string.IsNullOrEmpty(Resource) ? bare : bare + "/" + Resource;
        }
    }
}
