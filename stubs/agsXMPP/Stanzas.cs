// Plain stand-in for agsXMPP: the message, presence and iq stanzas MiviDor reads and sends, each
// written out as its XML by ToString.
using System;
using System.Xml.Linq;

namespace agsXMPP.protocol.client
{
    public enum IqType
    {
        get,
        set,
        result,
        error
    }

    public enum PresenceType
    {
        available,
        unavailable,
        subscribe,
        subscribed,
        unsubscribe,
        unsubscribed,
        error,
        probe
    }

    public enum ShowType
    {
        NONE = -1,
        away,
        chat,
        dnd,
        xa
    }

    /// <summary>A stanza: its addressing and its XML form.</summary>
    public abstract class Stanza
    {
        private readonly string name;

        protected Stanza(string name)
        {
            this.name = name;
        }

        public Jid To { get; set; }

        public Jid From { get; set; }

        public string Id { get; set; }

        protected virtual void WriteContent(XElement element)
        {
        }

        protected virtual string TypeName
        {
            get { return null; }
        }

        public override string ToString()
        {
            XNamespace ns = "jabber:client";
            XElement element = new XElement(ns + name);
            if (To != null)
            {
                element.SetAttributeValue("to", To.ToString());
            }
            if (From != null)
            {
                element.SetAttributeValue("from", From.ToString());
            }
            if (Id != null)
            {
                element.SetAttributeValue("id", Id);
            }
            if (TypeName != null)
            {
                element.SetAttributeValue("type", TypeName);
            }
            WriteContent(element);
            return element.ToString(SaveOptions.DisableFormatting);
        }
    }

    /// <summary>A chat message.</summary>
    public class Message : Stanza
    {
        /// <summary>
        /// This stub has no Type property and writes no type attribute, unlike agsXMPP's Message,
        /// which carries a Type such as chat or groupchat.
        /// </summary>
        public Message()
            : base("message")
        {
        }

        public string Body { get; set; }

        protected override void WriteContent(XElement element)
        {
            if (Body != null)
            {
                element.Add(new XElement(element.Name.Namespace + "body", Body));
            }
        }
    }

    /// <summary>A presence announcement.</summary>
    public class Presence : Stanza
    {
        public Presence()
            : base("presence")
        {
            Show = ShowType.NONE;
        }

        public Presence(ShowType show, string status)
            : this()
        {
            Show = show;
            Status = status;
        }

        public PresenceType Type { get; set; }

        public ShowType Show { get; set; }

        public string Status { get; set; }

        protected override string TypeName
        {
            get { return Type == PresenceType.available ? null : Type.ToString(); }
        }

        protected override void WriteContent(XElement element)
        {
            if (Show != ShowType.NONE)
            {
                element.Add(new XElement(element.Name.Namespace + "show", Show.ToString()));
            }
            if (Status != null)
            {
                element.Add(new XElement(element.Name.Namespace + "status", Status));
            }
        }
    }

    /// <summary>An info/query request or reply; InnerXml is its payload.</summary>
    public class IQ : Stanza
    {
        public IQ()
            : base("iq")
        {
            InnerXml = string.Empty;
        }

        public IqType Type { get; set; }

        public string InnerXml { get; set; }

        protected override string TypeName
        {
            get { return Type.ToString(); }
        }

        protected override void WriteContent(XElement element)
        {
            if (!string.IsNullOrEmpty(InnerXml))
            {
                element.Add(XElement.Parse("<x>" + InnerXml + "</x>").Nodes());
            }
        }
    }

    public delegate void MessageHandler(object sender, Message msg);

    public delegate void PresenceHandler(object sender, Presence pres);

    public delegate void IqHandler(object sender, IQ iq);
}
