using System;
using LorveZo.DataTransportObject.UrlPath;
using LorveZo.WpfClient.Moudlues.LogInMoudule.ViewModel.RegisterSteps;
using QUADETRA.Tests.Common;
using Xunit;

namespace QUADETRA.Tests.LogInMoudule
{
    /// <summary>
    /// The administrator step of the registration wizard against the local back-office service (an HttpListener
    /// on 127.0.0.1 answering each path with a fixed reply): the phone is checked with the service, and the step
    /// cannot be committed with a wrong code or with passwords that are short or unequal. (Sending the code shows a
    /// WPF message box on failure, so it is not run here.)
    /// </summary>
    [Collection("LocalConfig")]
    public class RegisterStepTests
    {
        [Fact]
        public void AdministratorStep_ChecksThePhoneWithTheService_AndRefusesShortOrUnequalPasswordsAndAWrongCode()
        {
            using (var service = new LocalHttpServer("{\"result\":false,\"msg\":\"unknown\"}"))
            {
                service.Replies["/ScreenRegister/check_mobile"] = "{\"result\":true,\"msg\":\"\"}";
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", service.Port);
                var step = new AdministratorViewModel();

                step.PhoneNumber = "13800001234";
                Assert.Equal(string.Empty, step["PhoneNumber"]);
                Assert.True(step.CanGetAuthCode);
                Assert.Contains("mobile=13800001234&", service.Bodies["/ScreenRegister/check_mobile"]);

                step.Password = "abc12";
                Assert.Equal("密码至少六位", step["Password"]);
                step.Password = "abc123";
                step.ConfirmPassword = "abc124";
                Assert.Equal("密码不一致", step["ConfirmPassword"]);
                step.ConfirmPassword = "abc123";
                step.AuthCode = "111111";
                Assert.Equal("验证码不正确", step["AuthCode"]);
                Assert.Equal(string.Empty, step["Password"]);
                Assert.Equal(string.Empty, step["ConfirmPassword"]);
                Assert.False(step.CanCommit);
            }
        }

        [Fact]
        public void AdministratorStep_RefusesAPhoneThatIsRegisteredOrMalformed()
        {
            using (var service = new LocalHttpServer("{\"result\":false,\"msg\":\"unknown\"}"))
            {
                service.Replies["/ScreenRegister/check_mobile"] = "{\"result\":false,\"msg\":\"\"}";
                UrlPathInfo.Instance.LoadUrl("127.0.0.1", service.Port);
                var step = new AdministratorViewModel();

                step.PhoneNumber = "13800005678";
                Assert.Equal("手机号已注册", step["PhoneNumber"]);
                Assert.False(step.CanGetAuthCode);

                step.PhoneNumber = "2380000567";
                Assert.Equal("手机号错误", step["PhoneNumber"]);
            }
        }
    }
}
