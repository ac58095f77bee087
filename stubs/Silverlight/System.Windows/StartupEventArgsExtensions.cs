// Stands in for Silverlight's StartupEventArgs.InitParams (the <param name="initParams"> of the
// plug-in's page) on WPF's StartupEventArgs: the command line's "key=value" arguments (an
// argument without '=' is skipped; empty when none is given).
using System.Collections.Generic;

namespace System.Windows
{
	public static partial class StartupEventArgsExtensions
	{
		extension(StartupEventArgs e)
		{
			public IDictionary<string, string> InitParams
			{
				get
				{
					Dictionary<string, string> initParams = new Dictionary<string, string>();
					foreach (string arg in e.Args)
					{
						int equalIndex = arg.IndexOf('=');
						if (equalIndex > 0)
						{
							initParams[arg.Substring(0, equalIndex)] = arg.Substring(equalIndex + 1);
						}
					}
					return initParams;
				}
			}
		}
	}
}
