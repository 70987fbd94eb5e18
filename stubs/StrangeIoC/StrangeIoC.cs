// Stand-in for StrangeIoC, not StrangeIoC itself, written from what the game and its root call: injection into
// [Inject] properties with [PostConstruct] after it, signals, commands bound to signals, views that register with
// the context (which injects them and the views below them, and adds their mediators), and a context on a ContextView.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.context.impl;
using strange.extensions.injector.api;
using strange.extensions.injector.impl;
using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// This stub's attribute takes no name, so every injection is by type alone; StrangeIoC's [Inject]
/// can also take a name to pick a named binding.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class InjectAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Method)]
public sealed class PostConstructAttribute : Attribute
{
    public readonly int priority;

    public PostConstructAttribute(int priority = 1)
    {
        this.priority = priority;
    }
}

namespace strange.extensions.injector.api
{
    public interface IInjectionBinder
    {
        T GetInstance<T>();
    }
}

namespace strange.extensions.injector.impl
{
    public sealed class InjectionBinding
    {
        internal Type type;
        internal object value;
        internal bool singleton;

        public InjectionBinding To<T>()
        {
            type = typeof(T);
            return this;
        }

        public InjectionBinding ToSingleton()
        {
            singleton = true;
            return this;
        }

        public InjectionBinding ToValue(object instance)
        {
            value = instance;
            return this;
        }
    }

    public sealed class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<Type, InjectionBinding> bindings = new Dictionary<Type, InjectionBinding>();

        public InjectionBinding Bind<T>()
        {
            return Bind(typeof(T));
        }

        public InjectionBinding Bind(Type type)
        {
            return bindings[type] = new InjectionBinding { type = type };
        }

        public T GetInstance<T>()
        {
            return (T)GetInstance(typeof(T), null);
        }

        private object GetInstance(Type key, IDictionary<Type, object> given)
        {
            object value;
            if (given != null && given.TryGetValue(key, out value))
                return value;
            InjectionBinding binding;
            if (!bindings.TryGetValue(key, out binding))
                throw new InvalidOperationException("Nothing is bound to " + key);
            if (binding.value != null)
                return binding.value;
            value = Activator.CreateInstance(binding.type, true);
            if (binding.singleton)
                binding.value = value;
            Inject(value);
            return value;
        }

        /// <summary>Fills the [Inject] properties (from the bindings, or from the values given by type), then runs [PostConstruct].</summary>
        public void Inject(object target, IDictionary<Type, object> given = null)
        {
            var type = target.GetType();
            foreach (var p in type.GetProperties(BindingFlags.Instance | BindingFlags.Public).Where(p => p.IsDefined(typeof(InjectAttribute), true)))
                p.SetValue(target, GetInstance(p.PropertyType, given));
            foreach (var m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => m.IsDefined(typeof(PostConstructAttribute), true))
                .OrderBy(m => m.GetCustomAttribute<PostConstructAttribute>(true).priority))
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}

namespace strange.extensions.signal.impl
{
    public abstract class BaseSignal
    {
        internal event Action<Type, object> Commands = (t, o) => { };

        protected void RunCommands(Type argumentType, object argument)
        {
            Commands(argumentType, argument);
        }
    }

    public class Signal : BaseSignal
    {
        private event Action Listeners = () => { };

        public void AddListener(Action listener)
        {
            Listeners += listener;
        }

        public void RemoveListener(Action listener)
        {
            Listeners -= listener;
        }

        public void Dispatch()
        {
            RunCommands(null, null);
            Listeners();
        }
    }

    public class Signal<T> : BaseSignal
    {
        private event Action<T> Listeners = t => { };

        public void AddListener(Action<T> listener)
        {
            Listeners += listener;
        }

        public void Dispatch(T argument)
        {
            RunCommands(typeof(T), argument);
            Listeners(argument);
        }
    }
}

namespace strange.extensions.command.impl
{
    public class Command
    {
        public virtual void Execute()
        {
        }
    }

    public sealed class CommandBinder
    {
        private readonly InjectionBinder injectionBinder;

        internal CommandBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        /// <summary>
        /// A signal that was not bound to the injector beforehand makes GetInstance throw here;
        /// StrangeIoC's signal command binder binds such a signal as a singleton itself.
        /// </summary>
        public CommandBinding Bind<TSignal>() where TSignal : BaseSignal
        {
            return new CommandBinding(injectionBinder, injectionBinder.GetInstance<TSignal>());
        }

        public sealed class CommandBinding
        {
            private readonly InjectionBinder injectionBinder;
            private readonly BaseSignal signal;

            internal CommandBinding(InjectionBinder injectionBinder, BaseSignal signal)
            {
                this.injectionBinder = injectionBinder;
                this.signal = signal;
            }

            /// <summary>Each dispatch makes a new command, injects it (the signal's argument by its type) and executes it.</summary>
            public CommandBinding To<TCommand>() where TCommand : Command, new()
            {
                signal.Commands += (type, argument) =>
                {
                    var command = new TCommand();
                    injectionBinder.Inject(command, type == null ? null : new Dictionary<Type, object> { { type, argument } });
                    command.Execute();
                };
                return this;
            }
        }
    }
}

namespace strange.extensions.mediation.impl
{
    public class View : MonoBehaviour
    {
        internal bool registeredWithContext;

        protected virtual void Awake()
        {
            Register();
        }

        protected virtual void Start()
        {
            Register();
        }

        /// <summary>
        /// Empty in this stub, so a destroyed view is never removed from the context and its
        /// mediator gets no notice; in StrangeIoC a destroyed view is removed from its context,
        /// which also removes its mediator.
        /// </summary>
        protected virtual void OnDestroy()
        {
        }

        /// <summary>
        /// Registers with the static Context.current, the context started last, whatever the view's
        /// place in the scene; StrangeIoC finds the context by looking up through the view's
        /// parents for a ContextView.
        /// </summary>
        private void Register()
        {
            if (!registeredWithContext && Context.current != null)
                Context.current.mediationBinder.Register(this);
        }
    }

    /// <summary>
    /// Empty in this stub; StrangeIoC's Mediator has OnRegister, called once the mediator is
    /// injected, and OnRemove, so here a mediator learns of its view only through its injected
    /// property.
    /// </summary>
    public class Mediator : MonoBehaviour
    {
    }

    public sealed class MediationBinder
    {
        private readonly InjectionBinder injectionBinder;
        private readonly Dictionary<Type, Type> mediators = new Dictionary<Type, Type>();

        internal MediationBinder(InjectionBinder injectionBinder)
        {
            this.injectionBinder = injectionBinder;
        }

        public MediationBinding Bind<TView>() where TView : View
        {
            return new MediationBinding(this, typeof(TView));
        }

        public sealed class MediationBinding
        {
            private readonly MediationBinder binder;
            private readonly Type view;

            internal MediationBinding(MediationBinder binder, Type view)
            {
                this.binder = binder;
                this.view = view;
            }

            public void To<TMediator>() where TMediator : Mediator
            {
                binder.mediators[view] = typeof(TMediator);
            }
        }

        /// <summary>Injects the view and, before it, the views below it not yet registered (active or not); adds their mediators.</summary>
        internal void Register(View view)
        {
            foreach (var v in view.gameObject.GetComponentsInChildren<View>(true).Where(v => !v.registeredWithContext).Reverse().ToList())
            {
                v.registeredWithContext = true;
                injectionBinder.Inject(v);
                Type mediator;
                if (mediators.TryGetValue(v.GetType(), out mediator))
                    injectionBinder.Inject(v.gameObject.AddComponent(mediator), new Dictionary<Type, object> { { v.GetType(), v } });
            }
        }
    }
}

namespace strange.extensions.context.impl
{
    using strange.extensions.command.impl;
    using strange.extensions.mediation.impl;

    public class ContextView : MonoBehaviour
    {
        public Context context;
    }

    public class Context
    {
        /// <summary>The context that views register with (the one started last).</summary>
        public static Context current;

        public readonly InjectionBinder injectionBinder = new InjectionBinder();
        public readonly CommandBinder commandBinder;
        public readonly MediationBinder mediationBinder;

        public Context(ContextView view)
        {
            commandBinder = new CommandBinder(injectionBinder);
            mediationBinder = new MediationBinder(injectionBinder);
            injectionBinder.Bind<IInjectionBinder>().ToValue(injectionBinder);
            injectionBinder.Bind<ContextView>().ToValue(view);
        }

        /// <summary>Maps the bindings, then launches the game.</summary>
        public void Start()
        {
            current = this;
            mapBindings();
            Launch();
        }

        protected virtual void mapBindings()
        {
        }

        protected virtual void Launch()
        {
        }
    }
}
