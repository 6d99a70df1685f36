using System;

namespace Ixdevex
{
	/// <summary>
	/// Describes the build of one project of the solution open in the development environment.
	/// </summary>
	public class ProjectBuildEventArgs : EventArgs
	{
		private string projectPath;
		private string projectConfig;
		private string platform;
		private string solutionConfig;
		private bool success;

		public ProjectBuildEventArgs(string projectPath, string projectConfig, string platform, string solutionConfig, bool success)
		{
			this.projectPath = projectPath;
			this.projectConfig = projectConfig;
			this.platform = platform;
			this.solutionConfig = solutionConfig;
			this.success = success;
		}

		/// <summary>The path of the project file that was built.</summary>
		public string ProjectPath { get { return projectPath; } }
		public string ProjectConfig { get { return projectConfig; } }
		public string Platform { get { return platform; } }
		public string SolutionConfig { get { return solutionConfig; } }
		public bool Success { get { return success; } }
	}
}
