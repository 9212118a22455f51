// Stand-in for Behavior Designer's BehaviorDesigner.Runtime: BehaviorTree, ExternalBehavior and BehaviorManager.
// The trees are assets, which the game does not ship: a tree loaded from Resources has no tasks, so a tree only keeps
// its settings and whether it runs.
using UnityEngine;

namespace BehaviorDesigner.Runtime
{
    public class ExternalBehavior : Object
    {
    }

    public class BehaviorManager
    {
        public static BehaviorManager instance = new BehaviorManager();

        public float UpdateIntervalSeconds;
    }

    public class BehaviorTree : MonoBehaviour
    {
        public ExternalBehavior ExternalBehavior;
        public bool StartWhenEnabled;
        public bool RestartWhenComplete;
        public bool PauseWhenDisabled;
        public bool IsRunning;

        // Called by the game and, as a Unity message, when the component first runs.
        public void Start()
        {
            IsRunning = StartWhenEnabled;
        }

        public void DisableBehavior()
        {
            IsRunning = false;
        }
    }
}

// The game imports these namespaces without using a type from them.
namespace BehaviorDesigner.Runtime.Tasks
{
    internal static class NamespaceOnly
    {
    }
}

namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityComponent
{
    internal static class NamespaceOnly
    {
    }
}

namespace BehaviorDesigner.Runtime.Tasks.Unity.UnityRigidbody
{
    internal static class NamespaceOnly
    {
    }
}
