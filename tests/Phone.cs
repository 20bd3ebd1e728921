using System;
using System.IO;
using Microsoft.Phone;
using Xunit;

// Application.Current is one per process, so the apps are started one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Starts an app on the phone and types its lines, as a user does.</summary>
    sealed class Phone
    {
        readonly StringWriter output = new StringWriter();
        readonly PhoneHost host;

        public Phone(Type app)
        {
            host = new PhoneHost(app, output);
            Screen = Take();
        }

        /// <summary>What the phone printed for the last line (the first screen after the start).</summary>
        public string Screen { get; private set; }

        public bool Closed
        {
            get { return host.Closed; }
        }

        public string Send(string line)
        {
            host.Line(line);
            return Screen = Take();
        }

        string Take()
        {
            string printed = output.ToString();
            output.GetStringBuilder().Clear();
            return printed;
        }
    }
}
