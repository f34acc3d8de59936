/*
 * Checks two engine behaviours outside any screen. First, running a module name the engine does
 * not know ends in its exception event, which Jobs.Run surfaces as JobFailedException, rather than
 * throwing out of Execute. Second, AutoAttachHandler connects a handler object's attributed
 * methods to a module's executed event, and they stay connected only until AutoDetachHandler is
 * called.
 */
using System.Collections.Generic;
using System.Threading;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using FennoNex.Material.ServiceDataContract;
using FennoNex.Material.ServiceDataContract.User;
using Xunit;

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// How the engine reports what it can't run, and how it wires a screen's handler methods.
    /// </summary>
    [Collection("engine")]
    public class EngineTests
    {
        public EngineTests(StubServerFixture fixture)
        {
        }

        [Fact]
        public void Execute_UnknownModuleIsReportedNotThrown()
        {
            // No module is found, so Jobs.Run listens only on the engine's exception event, and
            // the message comes from that event's TraceDescription.
            JobFailedException e = Assert.Throws<JobFailedException>(() => Jobs.Run("USER", "NOSUCHMODULE", new Dictionary<string, object>()));
            Assert.Contains("not exist", e.Message);
        }

        public class VersionCheckHandler : IBusinessEventHandler
        {
            public readonly ManualResetEventSlim Executed = new ManualResetEventSlim();

            /// <summary>
            /// The attribute names the block, the module and the event-args type that
            /// AutoAttachHandler matches. Set runs on the module's thread, so the test waits on the
            /// event with a timeout.
            /// </summary>
            [BusinessEventHandler("USER", "GETCURRENTVERSION", typeof(BusinessModuleExecutedEventArgs), "业务模块执行结束")]
            public void USER_GETCURRENTVERSION_ExecutedHandler(object sender, BusinessModuleExecutedEventArgs args)
            {
                Executed.Set();
            }

            public void DeatchHandlers()
            {
                BusinessEngine.Default.AutoDetachHandler(this);
            }
        }

        [Fact]
        public void AutoAttachHandler_WiresAttributedMethodsUntilDetached()
        {
            var handler = new VersionCheckHandler();
            BusinessEngine.Default.AutoAttachHandler(handler);
            Jobs.Run("USER", "GETCURRENTVERSION", new Dictionary<string, object> { { BusinessFactor.SERVICE_INPUT, new GetCurrentVersionRequest() } });
            // Both runs use a new dictionary. Only Jobs.Run's own listener filters by parameters;
            // this handler fires for any run of the module.
            Assert.True(handler.Executed.Wait(5000));

            handler.Executed.Reset();
            handler.DeatchHandlers();
            Jobs.Run("USER", "GETCURRENTVERSION", new Dictionary<string, object> { { BusinessFactor.SERVICE_INPUT, new GetCurrentVersionRequest() } });
            // After detaching, 500 ms without a signal shows that no attached method ran.
            Assert.False(handler.Executed.Wait(500));
        }
    }
}
