/*
 * Part of the stand-in for Visual Studio (see stubs/README.md): the build events. The host raises them
 * where the add-in's handlers live. DTE2.Events.BuildEvents is handed out by value (BuildEventsHandle),
 * so the add-in's domain holds its own copy; adding the first handler to a copy makes a
 * BuildEventsRelay in that domain and registers it with the host, which then calls each relay after
 * each project and after the whole build. In a single domain the same objects just call through.
 */
using System;
using System.Collections.Generic;
using EnvDTE;

namespace VisualStudioStandIn
{
    public class BuildEventSource : StandInObject, Events
    {
        private readonly List<BuildEventsRelay> relays = new List<BuildEventsRelay>();

        public BuildEvents BuildEvents { get { return new BuildEventsHandle(this); } }

        internal void Register(BuildEventsRelay relay)
        {
            relays.Add(relay);
        }

        internal void RaiseProjConfigDone(string project, string projectConfig, string platform, string solutionConfig, bool success)
        {
            foreach (BuildEventsRelay relay in relays.ToArray())
                relay.RaiseProjConfigDone(project, projectConfig, platform, solutionConfig, success);
        }

        internal void RaiseBuildDone(vsBuildScope scope, vsBuildAction action)
        {
            foreach (BuildEventsRelay relay in relays.ToArray())
                relay.RaiseBuildDone(scope, action);
        }
    }

    [Serializable]
    public class BuildEventsHandle : BuildEvents
    {
        private readonly BuildEventSource source;
        private BuildEventsRelay relay;

        internal BuildEventsHandle(BuildEventSource source)
        {
            this.source = source;
        }

        private BuildEventsRelay Relay
        {
            get
            {
                if (relay == null)
                {
                    relay = new BuildEventsRelay();
                    source.Register(relay);
                }
                return relay;
            }
        }

        public event _dispBuildEvents_OnBuildProjConfigDoneEventHandler OnBuildProjConfigDone
        {
            add { Relay.OnBuildProjConfigDone += value; }
            remove { Relay.OnBuildProjConfigDone -= value; }
        }

        public event _dispBuildEvents_OnBuildDoneEventHandler OnBuildDone
        {
            add { Relay.OnBuildDone += value; }
            remove { Relay.OnBuildDone -= value; }
        }
    }

    public class BuildEventsRelay : StandInObject
    {
        public event _dispBuildEvents_OnBuildProjConfigDoneEventHandler OnBuildProjConfigDone;
        public event _dispBuildEvents_OnBuildDoneEventHandler OnBuildDone;

        internal void RaiseProjConfigDone(string project, string projectConfig, string platform, string solutionConfig, bool success)
        {
            if (OnBuildProjConfigDone != null)
                OnBuildProjConfigDone(project, projectConfig, platform, solutionConfig, success);
        }

        internal void RaiseBuildDone(vsBuildScope scope, vsBuildAction action)
        {
            if (OnBuildDone != null)
                OnBuildDone(scope, action);
        }
    }
}
