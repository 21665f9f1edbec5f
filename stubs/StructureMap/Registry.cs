// Stand-in for the StructureMap 2.x registry DSL used by the site (Registry, ForRequestedType,
// TheDefaultIsConcreteType, TheDefault.Is..., InstanceOf().IsThis, FillAllPropertiesOfType, CacheBy);
// each call is handed on to a StructureMap 4.7.1 registry.
extern alias SM4;

using System;
using StructureMap.Attributes;
using StructureMap.Configuration.DSL.Expressions;
using Sm4 = SM4::StructureMap;

namespace StructureMap.Configuration.DSL
{
    public class Registry
    {
        internal readonly Sm4.Registry Inner = new Sm4.Registry();

        public CreatePluginFamilyExpression<T> ForRequestedType<T>()
        {
            return new CreatePluginFamilyExpression<T>(Inner.For<T>());
        }

        public InstanceExpression<T> InstanceOf<T>()
        {
            return new InstanceExpression<T>(Inner.For<T>());
        }

        /// <summary>Every public settable property of type T on an object the container builds is filled.</summary>
        public CreatePluginFamilyExpression<T> FillAllPropertiesOfType<T>()
        {
            return new CreatePluginFamilyExpression<T>(Inner.Policies.FillAllPropertiesOfType<T>());
        }
    }
}

namespace StructureMap.Configuration.DSL.Expressions
{
    public class CreatePluginFamilyExpression<T>
    {
        private readonly Sm4.Configuration.DSL.Expressions.CreatePluginFamilyExpression<T> _family;

        internal CreatePluginFamilyExpression(Sm4.Configuration.DSL.Expressions.CreatePluginFamilyExpression<T> family)
        {
            _family = family;
        }

        public CreatePluginFamilyExpression<T> TheDefaultIsConcreteType<TConcrete>() where TConcrete : T
        {
            _family.Use<TConcrete>();
            return this;
        }

        public DefaultExpression<T> TheDefault
        {
            get { return new DefaultExpression<T>(new InstanceExpression<T>(_family)); }
        }

        public CreatePluginFamilyExpression<T> CacheBy(InstanceScope scope)
        {
            switch (scope)
            {
                case InstanceScope.PerRequest:
                    // One object per GetInstance call graph: StructureMap 4's transient lifecycle.
                    _family.Transient();
                    return this;
                default:
                    throw new NotSupportedException("InstanceScope." + scope);
            }
        }
    }

    public class DefaultExpression<T>
    {
        internal DefaultExpression(InstanceExpression<T> @is)
        {
            Is = @is;
        }

        public InstanceExpression<T> Is { get; private set; }
    }

    public class InstanceExpression<T>
    {
        private readonly Sm4.Configuration.DSL.Expressions.CreatePluginFamilyExpression<T> _family;

        internal InstanceExpression(Sm4.Configuration.DSL.Expressions.CreatePluginFamilyExpression<T> family)
        {
            _family = family;
        }

        /// <summary>The default is built by the function at each resolve.</summary>
        public void ConstructedBy(Func<IContext, T> builder)
        {
            if (builder == null) throw new ArgumentNullException(nameof(builder));
            _family.Use("Constructed by a function", ctx => builder(new Context(ctx)));
        }

        /// <summary>The default is built by the instance's build method at each resolve.</summary>
        public void Instance(Pipeline.Instance instance)
        {
            if (instance == null) throw new ArgumentNullException(nameof(instance));
            _family.Use(instance.Description, ctx => (T)instance.Build(typeof(T), new BuildSession()));
        }

        /// <summary>Same as TheDefault.Is.Instance: the instance becomes the default for T.</summary>
        public void IsThis(Pipeline.Instance instance)
        {
            Instance(instance);
        }
    }
}
