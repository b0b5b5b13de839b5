// Stand-in for StrangeIoC: [Inject], signals, an injection binder (a new instance at each injection
// unless bound ToSingleton or ToValue), a mediation binder, and View/Mediator/ContextView. Only what the SDK's context and views use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using strange.extensions.context.impl;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class InjectAttribute : Attribute
{
}

/// <summary>Marks a method that runs once the object's [Inject] fields are filled.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class PostConstructAttribute : Attribute
{
}

namespace strange.extensions.signal.impl
{
	public class Signal
	{
		Action listeners;
		public void AddListener(Action callback) => listeners += callback;
		public void Dispatch() => listeners?.Invoke();
	}

	public class Signal<T>
	{
		Action<T> listeners;
		public void AddListener(Action<T> callback) => listeners += callback;
		public void Dispatch(T value) => listeners?.Invoke(value);
	}
}

namespace strange.extensions.injector.impl
{
	public class Binding
	{
		internal Type concrete;
		internal object value;
		internal bool singleton;

		public Binding To<T>()
		{
			concrete = typeof(T);
			return this;
		}

		public Binding ToValue(object o)
		{
			value = o;
			return this;
		}

		public Binding ToSingleton()
		{
			singleton = true;
			return this;
		}
	}

	public class InjectionBinder
	{
		readonly Dictionary<Type, Binding> bindings = new Dictionary<Type, Binding>();

		public Binding Bind<T>() => bindings[typeof(T)] = new Binding { concrete = typeof(T) };

		public T GetInstance<T>() => (T)GetInstance(typeof(T));

		/// <summary>The bound value; else a new injected instance, kept on first use for a singleton.</summary>
		public object GetInstance(Type type)
		{
			if (!bindings.TryGetValue(type, out Binding binding))
				throw new InvalidOperationException("Nothing is bound to " + type.Name);
			if (binding.value != null)
				return binding.value;
			object instance = Activator.CreateInstance(binding.concrete, true);
			if (binding.singleton)
				binding.value = instance;
			Inject(instance);
			return instance;
		}

		/// <summary>Fills the object's [Inject] fields, base classes included, then runs its [PostConstruct] methods.</summary>
		public void Inject(object target)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var types = new List<Type>();
			for (Type t = target.GetType(); t != null; t = t.BaseType)
				types.Add(t);
			foreach (FieldInfo field in types.SelectMany(t => t.GetFields(flags)).Where(f => f.IsDefined(typeof(InjectAttribute))))
				field.SetValue(target, GetInstance(field.FieldType));
			foreach (MethodInfo method in types.SelectMany(t => t.GetMethods(flags)).Where(m => m.IsDefined(typeof(PostConstructAttribute))))
				method.Invoke(target, null);
		}
	}
}

namespace strange.extensions.mediation.impl
{
	public class MediationBinder
	{
		readonly List<(Type view, Type mediator)> bindings = new List<(Type, Type)>();

		public Binder Bind<T>() => new Binder { binder = this, view = typeof(T) };

		internal IEnumerable<Type> MediatorsOf(Type view) => bindings.Where(b => b.view == view).Select(b => b.mediator);

		public class Binder
		{
			internal MediationBinder binder;
			internal Type view;

			public Binder To<T>()
			{
				binder.bindings.Add((view, typeof(T)));
				return this;
			}
		}
	}

	public class Mediator : MonoBehaviour
	{
		public virtual void OnRegister()
		{
		}

		public virtual void OnRemove()
		{
		}
	}

	/// <summary>On Awake it is injected, gets its mediators (injected before their own messages) and registers them; on OnDestroy it removes them.</summary>
	public class View : MonoBehaviour
	{
		readonly List<Mediator> mediators = new List<Mediator>();

		protected virtual void Awake()
		{
			Context context = Context.firstContext;
			if (context == null)
				return;
			context.injectionBinder.Inject(this);
			foreach (Type type in context.mediationBinder.MediatorsOf(GetType()).ToList())
				mediators.Add((Mediator)gameObject.AddComponent(type, c => context.injectionBinder.Inject(c)));
			foreach (Mediator mediator in mediators)
				mediator.OnRegister();
		}

		protected virtual void OnDestroy()
		{
			foreach (Mediator mediator in mediators)
				mediator.OnRemove();
		}
	}
}

namespace strange.extensions.context.impl
{
	using strange.extensions.injector.impl;
	using strange.extensions.mediation.impl;

	public class Context
	{
		/// <summary>The context views bubble to; the first one made.</summary>
		public static Context firstContext;
		public readonly InjectionBinder injectionBinder = new InjectionBinder();
		public readonly MediationBinder mediationBinder = new MediationBinder();

		public Context()
		{
			firstContext = firstContext ?? this;
		}
	}

	public class ContextView : MonoBehaviour
	{
		public Context context;

		protected virtual void OnDestroy()
		{
			if (Context.firstContext == context)
				Context.firstContext = null;
		}
	}
}
