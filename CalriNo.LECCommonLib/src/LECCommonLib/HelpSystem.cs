using System;
using System.Diagnostics;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Singleton class for handling launch of LEC software help system.
	/// </summary>
	public sealed class HelpSystem
	{
        /// <summary>
        /// Created once by the static constructor, though the public constructor still allows other
        /// instances.
        /// </summary>
        static readonly HelpSystem instance;

        static HelpSystem()
        {
            instance = new HelpSystem();
        }

        //For CPP Use, this will construct a new object
        public HelpSystem()
        {
        }

        //Get instance as property
        public static HelpSystem Instance
        {
            get { return instance; }
        }

        //launch specified help file
        public LECResponse LaunchUserGuide(string fileName)
        {
			try 
			{
			    // Starts the file with its associated program. Any failure maps to
			    // REP_LAUNCH_HELP_FAILED, and success only means the start call returned.
			    Process hprocess = Process.Start(fileName);
			}
			catch(System.Exception)
			{
				return LECResponse.REP_LAUNCH_HELP_FAILED;
			}

            return LECResponse.REP_SUCCESS;
        }
	}
}
