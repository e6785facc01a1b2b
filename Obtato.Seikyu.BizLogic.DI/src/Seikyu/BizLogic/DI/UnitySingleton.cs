/*
 * Holds one process-wide Unity container, created on the first read of Container. Container is
 * static, so callers can use it without going through Instance.
 */
using System.Collections.Concurrent;
using Unity;
using Unity.Lifetime;
using Obtato.Seikyu.BizLogic.DI.Extensions;

namespace Obtato.Seikyu.BizLogic.DI
{
    public sealed class UnitySingleton
    {
        private static readonly UnitySingleton instance;
        private static IUnityContainer unityContainer;
        private static readonly object syncLock;

        static UnitySingleton()
        {
            instance = new UnitySingleton();
            // The static constructor sets syncLock before any code can read Container, so the lock
            // object always exists.
            syncLock = new object();
        }

        private UnitySingleton() { }

        public static UnitySingleton Instance { get { return instance; } }

        public static IUnityContainer Container
        {
            get
            {
                if (unityContainer == null)
                {
                    lock (syncLock)
                    {
                        // The second check stops a thread that waited on the lock from replacing
                        // the container another thread has just created.
                        if (unityContainer == null)
                        {
                            unityContainer = new UnityContainer();
                        }
                    }
                }
                return unityContainer;
            }
        }
    }
}
