// Stand-in for StrangeIoC injection ([Inject], strange.extensions.injector): bindings of types to values, singletons or
// fresh instances, and reflection injection of [Inject] properties and fields.
using System;
using System.Collections.Generic;
using System.Reflection;
using strange.framework.api;

/// <summary>Marks a property or field that the context fills from its bindings.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Constructor, AllowMultiple = false, Inherited = true)]
public class InjectAttribute : Attribute
{
    public object name;

    public InjectAttribute() { }

    public InjectAttribute(object name)
    {
        this.name = name;
    }
}

namespace strange.framework.api
{
    public interface IBinding
    {
        object key { get; }
        object name { get; }
    }
}

namespace strange.extensions.injector.api
{
    public enum InjectionBindingType { DEFAULT, VALUE, SINGLETON }

    public interface IInjectionBinding : IBinding
    {
        InjectionBindingType type { get; }
        bool isCrossContext { get; }
        IInjectionBinding To<T>();
        IInjectionBinding To(Type type);
        IInjectionBinding ToValue(object o);
        IInjectionBinding ToSingleton();
        IInjectionBinding ToName(object name);
        IInjectionBinding CrossContext();
    }

    public interface IInjectionBinder
    {
        IInjectionBinding Bind<T>();
        IInjectionBinding Bind(Type type);
        IInjectionBinding GetBinding<T>();
        IInjectionBinding GetBinding(Type type, object name = null);
        void Unbind<T>();
        T GetInstance<T>();
        T GetInstance<T>(object name);
        object GetInstance(Type type);
        object GetInstance(Type type, object name);
        object InjectInto(object target);
    }
}

namespace strange.extensions.injector.impl
{
    using strange.extensions.injector.api;

    public class InjectionBinding : IInjectionBinding
    {
        private readonly InjectionBinder binder;
        private Type concrete;
        private object value;
        private bool hasValue;

        internal InjectionBinding(InjectionBinder binder, Type key)
        {
            this.binder = binder;
            this.key = key;
            concrete = key;
            type = InjectionBindingType.DEFAULT;
        }

        public object key { get; private set; }
        public object name { get; private set; }
        public InjectionBindingType type { get; private set; }
        public bool isCrossContext { get; private set; }

        public IInjectionBinding To<T>() { return To(typeof(T)); }

        public IInjectionBinding To(Type type)
        {
            concrete = type;
            return this;
        }

        public IInjectionBinding ToValue(object o)
        {
            type = InjectionBindingType.VALUE;
            value = o;
            hasValue = true;
            return this;
        }

        public IInjectionBinding ToSingleton()
        {
            if (type != InjectionBindingType.VALUE) type = InjectionBindingType.SINGLETON;
            return this;
        }

        public IInjectionBinding ToName(object name)
        {
            binder.Rename(this, name);
            this.name = name;
            return this;
        }

        /// <summary>Moves the binding to the store that every context shares.</summary>
        public IInjectionBinding CrossContext()
        {
            isCrossContext = true;
            binder.MoveToCrossContext(this);
            return this;
        }

        internal object Resolve(InjectionBinder asker)
        {
            switch (type)
            {
                case InjectionBindingType.VALUE:
                    return value;
                case InjectionBindingType.SINGLETON:
                    if (!hasValue)
                    {
                        value = Create(asker);
                        hasValue = true;
                        asker.InjectInto(value);
                    }
                    return value;
                default:
                    return asker.InjectInto(Create(asker));
            }
        }

        private object Create(InjectionBinder asker)
        {
            if (concrete == null || concrete.IsAbstract || concrete.IsInterface)
                throw new InvalidOperationException("StrangeIoC: no concrete type bound for " + key);
            // This stub uses only the parameterless constructor, public or not, and a type without
            // one throws here. StrangeIoC instead picks a constructor and resolves its arguments
            // from the bindings.
            return Activator.CreateInstance(concrete, true);
        }
    }

    /// <summary>One context's bindings; cross-context bindings live in a store the contexts share.</summary>
    public class InjectionBinder : IInjectionBinder
    {
        private readonly Dictionary<BindingKey, InjectionBinding> bindings = new Dictionary<BindingKey, InjectionBinding>();
        internal Dictionary<BindingKey, InjectionBinding> crossContextBindings = new Dictionary<BindingKey, InjectionBinding>();

        internal struct BindingKey : IEquatable<BindingKey>
        {
            public Type type;
            public object name;
            public bool Equals(BindingKey o) { return type == o.type && Equals(name, o.name); }
            public override bool Equals(object obj) { return obj is BindingKey && Equals((BindingKey)obj); }
            public override int GetHashCode() { return (type == null ? 0 : type.GetHashCode()) ^ (name == null ? 0 : name.GetHashCode()); }
        }

        private static BindingKey Key(Type t, object name) { return new BindingKey { type = t, name = name }; }

        public IInjectionBinding Bind<T>() { return Bind(typeof(T)); }

        public IInjectionBinding Bind(Type type)
        {
            var b = new InjectionBinding(this, type);
            bindings[Key(type, null)] = b;
            return b;
        }

        internal void Rename(InjectionBinding b, object name)
        {
            var store = b.isCrossContext ? crossContextBindings : bindings;
            var old = Key((Type)b.key, b.name);
            InjectionBinding found;
            if (store.TryGetValue(old, out found) && found == b) store.Remove(old);
            store[Key((Type)b.key, name)] = b;
        }

        internal void MoveToCrossContext(InjectionBinding b)
        {
            var k = Key((Type)b.key, b.name);
            InjectionBinding found;
            if (bindings.TryGetValue(k, out found) && found == b) bindings.Remove(k);
            crossContextBindings[k] = b;
        }

        public IInjectionBinding GetBinding<T>() { return GetBinding(typeof(T)); }

        public IInjectionBinding GetBinding(Type type, object name = null)
        {
            return Find(type, name);
        }

        public void Unbind<T>()
        {
            bindings.Remove(Key(typeof(T), null));
            crossContextBindings.Remove(Key(typeof(T), null));
        }

        private InjectionBinding Find(Type type, object name)
        {
            InjectionBinding b;
            if (bindings.TryGetValue(Key(type, name), out b)) return b;
            if (crossContextBindings.TryGetValue(Key(type, name), out b)) return b;
            return null;
        }

        public T GetInstance<T>() { return (T)GetInstance(typeof(T), null); }
        public T GetInstance<T>(object name) { return (T)GetInstance(typeof(T), name); }
        public object GetInstance(Type type) { return GetInstance(type, null); }

        public object GetInstance(Type type, object name)
        {
            var b = Find(type, name);
            // A missing binding gives null here, and InjectInto then leaves that member as it is.
            // StrangeIoC's binder instead throws an InjectionException (NULL_BINDING).
            return b == null ? null : b.Resolve(this);
        }

        /// <summary>Fills every [Inject] property and field of the target that has a binding; returns the target.</summary>
        public object InjectInto(object target)
        {
            return InjectInto(target, null, null);
        }

        /// <summary>As InjectInto; a member whose type accepts <paramref name="extra"/> (a mediator's view) gets it when unbound.</summary>
        internal object InjectInto(object target, object extra, Type extraType)
        {
            if (target == null) return null;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                foreach (var p in t.GetProperties(flags))
                {
                    var attr = p.GetCustomAttribute<InjectAttribute>(true);
                    if (attr == null || !p.CanWrite) continue;
                    object v = Lookup(p.PropertyType, attr.name, extra, extraType);
                    if (v != null) p.SetValue(target, v);
                }
                foreach (var f in t.GetFields(flags))
                {
                    var attr = f.GetCustomAttribute<InjectAttribute>(true);
                    if (attr == null || f.IsInitOnly) continue;
                    object v = Lookup(f.FieldType, attr.name, extra, extraType);
                    if (v != null) f.SetValue(target, v);
                }
            }
            // No [PostConstruct] methods are run after the members are filled, unlike StrangeIoC,
            // which calls them once injection is done.
            return target;
        }

        private object Lookup(Type memberType, object name, object extra, Type extraType)
        {
            if (extra != null && name == null && memberType.IsAssignableFrom(extraType) && Find(memberType, null) == null)
                return extra;
            return GetInstance(memberType, name);
        }
    }
}
