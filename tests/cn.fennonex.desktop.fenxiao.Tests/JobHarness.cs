using System;
using System.Collections.Generic;
using System.Threading;
using cn.fennonex.desktop.fenxiao.service.business;
using cn.fennonex.desktop.fenxiao.service.business.module;
using MireVoServer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace cn.fennonex.desktop.fenxiao.Tests
{
    /// <summary>
    /// The platform server replacement, started in-process on the port that the program's BASEURL
    /// names, and the engine set up with the program's own settings, as the logon dialog does.
    /// </summary>
    public class StubServerFixture : IDisposable
    {
        public StubServer Server { get; private set; }

        public StubServerFixture()
        {
            Server = new StubServer(new Uri(DefaultConfigUtils.Default.BASEURL).Port);
            Server.Start();
            BusinessEngine.Default.InitConfigUtils(DefaultConfigUtils.Default);
        }

        public void Dispose()
        {
            Server.Stop();
        }
    }

    [CollectionDefinition("engine")]
    public class EngineCollection : ICollectionFixture<StubServerFixture>
    {
    }

    /// <summary>
    /// Runs a job as a screen's handler does: BusinessEngine.Default.Execute with the screen's block,
    /// module and parameters, then waits for the module's executed event, or for the exception
    /// event that the engine or the module raises instead.
    /// </summary>
    public static class Jobs
    {
        public static BusinessModuleExecutedEventArgs Run(string block, string module, IDictionary<string, object> parameters, object executor = null)
        {
            BusinessEngine engine = BusinessEngine.Default;
            var done = new ManualResetEventSlim();
            BusinessModuleExecutedEventArgs executed = null;
            BusinessExceptionEventArgs failed = null;
            EventHandler<BusinessModuleExecutedEventArgs> onExecuted = (s, a) => { if (a.Parameters == parameters) { executed = a; done.Set(); } };
            EventHandler<BusinessExceptionEventArgs> onException = (s, a) => { failed = a; done.Set(); };
            BusinessModule target = engine.IsExistModule(block, module) ? engine.BlocksPool[block][module] : null;
            engine.ExceptionEvent += onException;
            if (target != null)
            {
                target.ExecutedEvent += onExecuted;
                target.ExceptionEvent += onException;
            }
            try
            {
                engine.Execute(block, module, parameters, executor);
                Assert.True(done.Wait(TimeSpan.FromSeconds(30)), block + "/" + module + " did not finish");
                // The events fire on the module's thread; a module runs once at a time, so let that thread end.
                if (target != null)
                {
                    SpinWait.SpinUntil(() => (target.State & (ThreadState.Stopped | ThreadState.Unstarted | ThreadState.Aborted)) != 0, 5000);
                }
            }
            finally
            {
                engine.ExceptionEvent -= onException;
                if (target != null)
                {
                    target.ExecutedEvent -= onExecuted;
                    target.ExceptionEvent -= onException;
                }
            }
            if (failed != null)
            {
                throw new JobFailedException(failed);
            }
            return executed;
        }
    }

    public class JobFailedException : Exception
    {
        public JobFailedException(BusinessExceptionEventArgs args)
            : base(args.TraceDescription, args.TraceException)
        {
        }
    }
}
