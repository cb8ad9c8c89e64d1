/*
 * Shows that IsPropertyValid, called from inside a property setter, reports the error under that
 * property's name. The derived form hides Phone and hands its Errors field by ref, so the call
 * fills it. Setting "12345" is expected to give the phone error.
 */
using System.Collections.Generic;
using DtoMapDtoModel;
using Xunit;

namespace QUADETRA.Tests.DtoMapDtoModel
{
    public class ValidationExtensionTests
    {
        /// <summary>
        /// A form whose Phone setter checks the new value against the takeout settings' rules.
        /// </summary>
        private class TakeoutPhoneForm : TakeoutSettingsDTOViewModel
        {
            public Dictionary<string, string> Errors;

            public new string Phone
            {
                get { return base.Phone; }
                set { base.Phone = value; this.IsPropertyValid<TakeoutSettingsDTOViewModel>(value, ref Errors); }
            }
        }

        [Fact]
        public void IsPropertyValid_FromASetter_ReportsThePropertysError()
        {
            var form = new TakeoutPhoneForm();

            form.Phone = "12345";

            Assert.Equal("手机号错误", form.Errors["Phone"]);
        }
    }
}
