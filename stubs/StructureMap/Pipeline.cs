// Stand-in for the StructureMap 2.x extension points the site uses: IContext, BuildSession,
// Pipeline.Instance and Attributes.InstanceScope; resolving is handed on to StructureMap 4.7.1.
extern alias SM4;

using System;
using Sm4 = SM4::StructureMap;

namespace StructureMap
{
    /// <summary>What a ConstructedBy function is given to resolve other dependencies.</summary>
    public interface IContext
    {
        T GetInstance<T>();
    }

    internal sealed class Context : IContext
    {
        private readonly Sm4.IContext _inner;

        internal Context(Sm4.IContext inner)
        {
            _inner = inner;
        }

        public T GetInstance<T>()
        {
            return _inner.GetInstance<T>();
        }
    }

    /// <summary>The resolve in progress that an Instance builds for (the site reads nothing from it).</summary>
    public class BuildSession
    {
        internal BuildSession()
        {
        }
    }
}

namespace StructureMap.Pipeline
{
    /// <summary>A hand-written way to build an object; build is called at each resolve.</summary>
    public abstract class Instance
    {
        protected abstract object build(Type pluginType, BuildSession session);

        protected abstract string getDescription();

        internal object Build(Type pluginType, BuildSession session)
        {
            return build(pluginType, session);
        }

        internal string Description
        {
            get { return getDescription(); }
        }
    }
}

namespace StructureMap.Attributes
{
    public enum InstanceScope
    {
        /// <summary>One object per GetInstance call graph.</summary>
        PerRequest
    }
}
