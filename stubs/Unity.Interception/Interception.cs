// Stand-in for Unity.Interception (not served by the package registry): the container extension,
// the interface interceptor and the behavior pipeline the data layer uses. The proxies are made by
// Castle.Core's DynamicProxy.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Castle.DynamicProxy;
using Unity.Builder;
using Unity.Extension;
using Unity.Injection;
using Unity.Interception.InterceptionBehaviors;
using Unity.Interception.PolicyInjection.Pipeline;
using Unity.Registration;
using Unity.Strategies;

namespace Unity.Interception.Interceptors
{
    /// <summary>Makes the object that stands for an intercepted instance.</summary>
    public interface IInterceptor
    {
        object CreateProxy(Type interfaceType, object target, IEnumerable<IInterceptionBehavior> behaviors);
    }
}

namespace Unity.Interception.Interceptors.InstanceInterceptors.InterfaceInterception
{
    /// <summary>Wraps an instance in a proxy of the interface it was resolved as.</summary>
    public class InterfaceInterceptor : IInterceptor
    {
        private static readonly ProxyGenerator Generator = new ProxyGenerator();

        public object CreateProxy(Type interfaceType, object target, IEnumerable<IInterceptionBehavior> behaviors)
        {
            var list = behaviors.Where(b => b.WillExecute).ToList();
            var extra = list.SelectMany(b => b.GetRequiredInterfaces()).Where(t => t != interfaceType).Distinct().ToArray();
            return Generator.CreateInterfaceProxyWithTargetInterface(interfaceType, extra, target, new PipelineInterceptor(list));
        }

        /// <summary>Runs one call through the behaviors, then on the target.</summary>
        private class PipelineInterceptor : Castle.DynamicProxy.IInterceptor
        {
            private readonly List<IInterceptionBehavior> _behaviors;

            public PipelineInterceptor(List<IInterceptionBehavior> behaviors)
            {
                _behaviors = behaviors;
            }

            public void Intercept(IInvocation invocation)
            {
                var input = new MethodInvocation(invocation.InvocationTarget, invocation.Method, invocation.Arguments);
                InvokeInterceptionBehaviorDelegate target = (inp, next) =>
                {
                    try
                    {
                        invocation.Proceed();
                        return inp.CreateMethodReturn(invocation.ReturnValue);
                    }
                    catch (Exception ex)
                    {
                        return inp.CreateExceptionMethodReturn(ex);
                    }
                };

                var index = 0;
                GetNextInterceptionBehaviorDelegate getNext = null;
                getNext = () =>
                {
                    index++;
                    return index < _behaviors.Count ? (InvokeInterceptionBehaviorDelegate)_behaviors[index].Invoke : target;
                };
                var result = _behaviors.Count == 0 ? target(input, getNext) : _behaviors[0].Invoke(input, getNext);

                if (result.Exception != null)
                {
                    throw result.Exception;
                }
                invocation.ReturnValue = result.ReturnValue;
            }
        }
    }
}

namespace Unity.Interception.PolicyInjection.Pipeline
{
    /// <summary>One call on an intercepted object.</summary>
    public interface IMethodInvocation
    {
        object Target { get; }

        MethodBase MethodBase { get; }

        /// <summary>
        /// Arguments is a plain object array in this stub, while in Unity it is an
        /// IParameterCollection and the interface also offers Inputs and InvocationContext.
        /// </summary>
        object[] Arguments { get; }

        IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs);

        IMethodReturn CreateExceptionMethodReturn(Exception ex);
    }

    /// <summary>The outcome of a call: a value or an exception.</summary>
    public interface IMethodReturn
    {
        /// <summary>
        /// This stub's return carries only a value and an exception, while Unity's IMethodReturn
        /// also exposes Outputs and InvocationContext.
        /// </summary>
        object ReturnValue { get; set; }

        Exception Exception { get; set; }
    }

    public delegate IMethodReturn InvokeInterceptionBehaviorDelegate(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

    internal class MethodInvocation : IMethodInvocation
    {
        public MethodInvocation(object target, MethodBase method, object[] arguments)
        {
            Target = target;
            MethodBase = method;
            Arguments = arguments;
        }

        public object Target { get; }

        public MethodBase MethodBase { get; }

        public object[] Arguments { get; }

        /// <summary>
        /// This stub ignores outputs, while in Unity the values given there become the call's out
        /// and ref parameter results.
        /// </summary>
        public IMethodReturn CreateMethodReturn(object returnValue, params object[] outputs) => new MethodReturn { ReturnValue = returnValue };

        public IMethodReturn CreateExceptionMethodReturn(Exception ex) => new MethodReturn { Exception = ex };
    }

    internal class MethodReturn : IMethodReturn
    {
        public object ReturnValue { get; set; }

        public Exception Exception { get; set; }
    }
}

namespace Unity.Interception.InterceptionBehaviors
{
    public delegate InvokeInterceptionBehaviorDelegate GetNextInterceptionBehaviorDelegate();

    /// <summary>A step of the pipeline around each intercepted call.</summary>
    public interface IInterceptionBehavior
    {
        IMethodReturn Invoke(IMethodInvocation input, GetNextInterceptionBehaviorDelegate getNext);

        IEnumerable<Type> GetRequiredInterfaces();

        bool WillExecute { get; }
    }
}

namespace Unity.Interception.ContainerIntegration
{
    /// <summary>Names the interceptor of a registration.</summary>
    public class Interceptor<TInterceptor> : InjectionMember
        where TInterceptor : Interceptors.IInterceptor, new()
    {
    }

    /// <summary>Adds a behavior, resolved from the container, to a registration's pipeline.</summary>
    public class InterceptionBehavior<TBehavior> : InjectionMember
        where TBehavior : IInterceptionBehavior
    {
    }

    /// <summary>
    /// The container extension: after an object is built, wraps it when its registration names an
    /// interceptor.
    /// </summary>
    public class Interception : UnityContainerExtension
    {
        protected override void Initialize()
        {
            Context.Strategies.Add(new InterceptionStrategy(), UnityBuildStage.PostInitialization);
        }

        private class InterceptionStrategy : BuilderStrategy
        {
            public override void PostBuildUp(ref BuilderContext context)
            {
                // The registration's own members; a closed generic type carries those of its
                // open generic registration.
                var members = (context.Registration as InternalRegistration)?.InjectionMembers;
                var type = context.RegistrationType;
                if (members == null || context.Existing == null || !type.IsInterface || !type.IsInstanceOfType(context.Existing))
                {
                    return;
                }
                var interceptor = members.Select(CreateInterceptor).FirstOrDefault(i => i != null);
                if (interceptor == null)
                {
                    return;
                }
                var container = context.Container;
                var behaviors = members.Select(BehaviorTypeOf).Where(t => t != null)
                    .Select(t => (IInterceptionBehavior)container.Resolve(t, null)).ToList();
                context.Existing = interceptor.CreateProxy(type, context.Existing, behaviors);
            }

            private static Interceptors.IInterceptor CreateInterceptor(InjectionMember member)
            {
                var t = member.GetType();
                return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Interceptor<>)
                    ? (Interceptors.IInterceptor)Activator.CreateInstance(t.GetGenericArguments()[0])
                    : null;
            }

            private static Type BehaviorTypeOf(InjectionMember member)
            {
                var t = member.GetType();
                return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(InterceptionBehavior<>)
                    ? t.GetGenericArguments()[0]
                    : null;
            }
        }
    }
}
