// A stand-in for the Unity engine: the loaded scene, its lifecycle and the order of a frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.InputSystem;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
    internal static class World
    {
        internal class Invocation
        {
            internal MonoBehaviour owner;
            internal string method;
            internal double at;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();
        private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        internal static bool loading;
        internal static bool quit;
        private static bool inFrame;
        private static int frameCount;
        private static double time;
        private static (string name, Action build)? pendingLoad;

        private static IEnumerable<MonoBehaviour> Behaviours(GameObject gameObject) => gameObject.components.OfType<MonoBehaviour>().ToList();

        internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>());

        /// <summary>
        /// Tears the old scene down, runs the build code, then wakes what is active in creation
        /// order. Asked for during a frame, it waits for the frame's end.
        /// </summary>
        internal static void Load(string name, Action build)
        {
            if (inFrame)
            {
                pendingLoad = (name, build);
                return;
            }
            foreach (var behaviour in objects.Where(o => o.activeInHierarchy).SelectMany(Behaviours).Where(b => b.enabled && b.awake))
            {
                behaviour.Send("OnDisable");
            }
            foreach (var gameObject in objects)
            {
                gameObject.destroyed = true;
                foreach (var component in gameObject.components)
                {
                    component.destroyed = true;
                    if (component is MonoBehaviour behaviour && behaviour.awake)
                    {
                        behaviour.Send("OnDestroy");
                    }
                }
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            doomed.Clear();
            touching.Clear();
            InputAction.all.Clear();
            loading = true;
            build();
            loading = false;
            foreach (var gameObject in objects.Where(o => o.activeInHierarchy).ToList())
            {
                foreach (var behaviour in Behaviours(gameObject))
                {
                    Wake(behaviour);
                }
            }
        }

        internal static void Wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                behaviour.Send("Awake");
            }
            if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
            {
                behaviour.Send("OnEnable");
            }
        }

        /// <summary>
        /// Wakes or disables the object and the children whose own switch is on; deactivation
        /// stops their coroutines.
        /// </summary>
        internal static void ActiveChanged(GameObject gameObject, bool active)
        {
            foreach (var behaviour in Behaviours(gameObject))
            {
                if (active)
                {
                    Wake(behaviour);
                }
                else
                {
                    coroutines.RemoveAll(c => c.owner == behaviour);
                    if (behaviour.enabled && behaviour.awake)
                    {
                        behaviour.Send("OnDisable");
                    }
                }
            }
            foreach (var child in gameObject.transform.children.Where(c => c.gameObject.activeSelf).ToList())
            {
                ActiveChanged(child.gameObject, active);
            }
        }

        /// <summary>
        /// Only a GameObject is queued. Destroying a component here does nothing, unlike Unity,
        /// which removes that component at the end of the frame.
        /// </summary>
        internal static void Destroy(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                doomed.Add(gameObject);
            }
        }

        private static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            foreach (var child in gameObject.transform.children.ToList())
            {
                DestroyNow(child.gameObject);
            }
            var active = gameObject.activeInHierarchy;
            foreach (var behaviour in Behaviours(gameObject))
            {
                if (active && behaviour.enabled && behaviour.awake)
                {
                    behaviour.Send("OnDisable");
                }
                if (behaviour.awake)
                {
                    behaviour.Send("OnDestroy");
                }
                coroutines.RemoveAll(c => c.owner == behaviour);
                invokes.RemoveAll(i => i.owner == behaviour);
            }
            gameObject.components.ForEach(c => c.destroyed = true);
            gameObject.destroyed = true;
            gameObject.transform.parent = null;
            objects.Remove(gameObject);
        }

        private static bool Runs(MonoBehaviour behaviour) => behaviour && behaviour.enabled && behaviour.awake && behaviour.gameObject.activeInHierarchy;

        /// <summary>
        /// Start for all that wait, Update, due Invokes and coroutines, LateUpdate, triggers,
        /// end-of-frame coroutines, then the destroyed objects go.
        /// </summary>
        internal static void Frame(float step)
        {
            inFrame = true;
            frameCount++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            Time.time = (float)time;
            bool startedAny;
            do
            {
                startedAny = false;
                foreach (var behaviour in objects.ToList().SelectMany(Behaviours).Where(b => !b.started && Runs(b)))
                {
                    behaviour.started = startedAny = true;
                    behaviour.Send("Start");
                }
            }
            while (startedAny);
            var running = objects.ToList().SelectMany(Behaviours).Where(b => b.started).ToList();
            running.Where(Runs).ToList().ForEach(b => b.Send("Update"));
            foreach (var invocation in invokes.Where(i => i.at <= time).ToList())
            {
                invokes.Remove(invocation);
                if (invocation.owner)
                {
                    invocation.owner.Send(invocation.method);
                }
            }
            RunCoroutines(false);
            running.Where(Runs).ToList().ForEach(b => b.Send("LateUpdate"));
            CheckTriggers();
            RunCoroutines(true);
            foreach (var gameObject in doomed.ToList())
            {
                DestroyNow(gameObject);
            }
            doomed.Clear();
            inFrame = false;
            if (pendingLoad is var (name, build))
            {
                pendingLoad = null;
                Load(name, build);
            }
        }

        private static void RunCoroutines(bool atEndOfFrame)
        {
            foreach (var coroutine in coroutines.ToList())
            {
                var due = atEndOfFrame ? coroutine.atEndOfFrame : !coroutine.atEndOfFrame && coroutine.resumeAt <= time && coroutine.steppedInFrame < frameCount;
                if (due && coroutines.Contains(coroutine))
                {
                    Step(coroutine);
                }
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            coroutine.steppedInFrame = frameCount;
            if (!coroutine.routine.MoveNext())
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.atEndOfFrame = coroutine.routine.Current is WaitForEndOfFrame;
            // Any other yielded value resumes next frame, so a nested routine or a WaitUntil is
            // not waited for, as it would be in Unity.
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? time + wait.seconds : time;
        }

        internal static bool Overlap(Vector3 position, float radius, Collider other)
        {
            // Only the x and z distance counts, as between two circles. Unity tests the colliders'
            // real shapes in 3D.
            var x = position.x - other.transform.position.x;
            var z = position.z - other.transform.position.z;
            var reach = radius + other.Radius;
            return x * x + z * z < reach * reach;
        }

        internal static void SendAll(GameObject gameObject, string message, object argument)
        {
            foreach (var behaviour in Behaviours(gameObject))
            {
                behaviour.Send(message, argument);
            }
        }

        /// <summary>
        /// Each character controller against each trigger of another object: Enter when an overlap
        /// begins, Exit when it ends, nothing when a collider went away or was deactivated.
        /// </summary>
        private static void CheckTriggers()
        {
            var triggers = Active<Collider>().Where(c => c.isTrigger).ToList();
            var now = new HashSet<(Collider, Collider)>();
            // Only character controllers are tested against triggers. Unity also reports trigger
            // contacts for colliders moved by a Rigidbody.
            foreach (var controller in Active<CharacterController>().ToList())
            {
                foreach (var trigger in triggers.Where(t => t.gameObject != controller.gameObject && Overlap(controller.transform.position, controller.Radius, t)))
                {
                    now.Add((controller, trigger));
                    if (!touching.Contains((controller, trigger)))
                    {
                        SendAll(controller.gameObject, "OnTriggerEnter", trigger);
                        SendAll(trigger.gameObject, "OnTriggerEnter", controller);
                    }
                }
            }
            foreach (var (controller, trigger) in touching.Except(now))
            {
                if (controller && trigger && controller.gameObject.activeInHierarchy && trigger.gameObject.activeInHierarchy)
                {
                    SendAll(controller.gameObject, "OnTriggerExit", trigger);
                    SendAll(trigger.gameObject, "OnTriggerExit", controller);
                }
            }
            touching = now;
        }
    }
}
