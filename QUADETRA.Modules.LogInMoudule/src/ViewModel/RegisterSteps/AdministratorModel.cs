/*
 * Builds a shared query-string suffix and holds the administrator's registration fields. The
 * static constructor of RegisterHelper runs once and turns a domain value and a fixed "from" entry
 * into Postfix by calling ToPoststring. ToPoststring joins pairs as "&key=value" and drops the
 * leading ampersand. AdministratorModel is one shared instance that AdministratorViewModel.Commit
 * fills in before the wizard moves on.
 */
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using LorveZo.DataTransportObject;
using LorveZo.Tool.Config;

namespace LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps
{
    public static class RegisterHelper
    {
        /// <summary>
        /// Computed once by the static constructor and appended by the view model after its own
        /// "mobile=..." argument.
        /// </summary>
        public static readonly string Postfix;

        static RegisterHelper()
        {
            var pairs = new Dictionary<string, string>
                            {
                                {"domain", SystemValue.DomainName},
                                {"from", "csharp"}
                            };
            Postfix = pairs.ToPoststring();
        }
        public static string ToPoststring(this IDictionary<string, string> pairs)
        {
            Contract.Assert(pairs != null);

            // Example: {"domain":"d","from":"csharp"} gives "&domain=d&from=csharp", which becomes
            // "domain=d&from=csharp" after the trim below; keys and values are inserted without
            // encoding.
            var poststring = pairs.Aggregate(string.Empty, (s, p) => s + string.Format("&{0}={1}", p.Key, p.Value));
            // An empty dictionary leaves an empty string, which is returned unchanged; any
            // non-empty result starts with '&'.
            if (poststring.Length > 1)
            {
                poststring = poststring.Substring(1);
            }
            return poststring;
        }
    }
    /// <summary>
    /// Reached only through Instance; each property is tagged with the key name it is sent under.
    /// </summary>
    public class AdministratorModel : Singleton<AdministratorModel>
    {
        [SerializerJosnAttribute("mobile")]
        public string Mobile
        {
            get;
            set;
        }

        [SerializerJosnAttribute("code")]
        public string Code
        {
            get;
            set;
        }
        [SerializerJosnAttribute("password")]
        public string Password
        {
            get;
            set;
        }

        [SerializerJosnAttribute("cpassword")]
        public string CPassword
        {
            get;
            set;
        }

        [SerializerJosnAttribute("industry_id")]
        public string IndustryID
        {
            get;
            set;
        }
    }
}
