using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace EllaLio.ZendaNex.Runtime
{
    /// <summary>
    /// Finds and creates types by TypeDNName, so that the game can build its classes from names
    /// written in data and code ("Assembly-CSharp@Full.Name"), including classes of assemblies
    /// loaded while the game runs (AddAssembly).
    /// </summary>
    public class ClassLoader
    {
        private static ClassLoader m_instance;

        private readonly Dictionary<string, Type> m_typeCache = new Dictionary<string, Type>();
        private readonly List<Assembly> m_dynamicAssemblyList = new List<Assembly>();

        private ClassLoader()
        {
        }

        /// <summary>
        /// Creates the loader on first call; later calls return the same one.
        /// </summary>
        public static ClassLoader CreateClassLoader()
        {
            if (m_instance == null)
            {
                m_instance = new ClassLoader();
            }
            return m_instance;
        }

        public static ClassLoader Instance
        {
            get { return CreateClassLoader(); }
        }

        /// <summary>
        /// Makes the types of an assembly loaded at run time (not through the usual probing)
        /// available by name.
        /// </summary>
        public void AddAssembly(Assembly assembly)
        {
            if (assembly != null && !m_dynamicAssemblyList.Contains(assembly))
            {
                m_dynamicAssemblyList.Add(assembly);
            }
        }

        /// <summary>
        /// The type named, or null (logged) when no assembly holds it.
        /// </summary>
        public Type LoadType(TypeDNName typeDNName)
        {
            if (typeDNName == null || string.IsNullOrEmpty(typeDNName.m_typeFullName))
            {
                Debug.LogError("ClassLoader.LoadType fail: empty type name");
                return null;
            }
            var key = typeDNName.ToString();
            Type type;
            if (m_typeCache.TryGetValue(key, out type))
            {
                return type;
            }

            if (typeDNName.HasAssemblyName)
            {
                var assembly = FindAssembly(typeDNName.m_assemblyName);
                if (assembly != null)
                {
                    type = assembly.GetType(typeDNName.m_typeFullName, false);
                }
            }
            else
            {
                type = FindTypeInLoadedAssemblies(typeDNName.m_typeFullName);
            }

            if (type == null)
            {
                Debug.LogError(string.Format("ClassLoader.LoadType fail: can not find type {0}", key));
                return null;
            }
            m_typeCache[key] = type;
            return type;
        }

        /// <summary>
        /// Creates an object of the named type with the constructor that fits args (public or
        /// not); null when the type is missing or has no such constructor.
        /// </summary>
        public object CreateInstance(TypeDNName typeDNName, params object[] args)
        {
            var type = LoadType(typeDNName);
            if (type == null)
            {
                return null;
            }
            try
            {
                return Activator.CreateInstance(type,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                    null, args, null);
            }
            catch (MissingMethodException)
            {
                Debug.LogError(string.Format("ClassLoader.CreateInstance fail: no constructor of {0} takes {1} argument(s)",
                    typeDNName, args == null ? 0 : args.Length));
                return null;
            }
        }

        private Assembly FindAssembly(string assemblyName)
        {
            foreach (var assembly in m_dynamicAssemblyList)
            {
                if (assembly.GetName().Name == assemblyName)
                {
                    return assembly;
                }
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.GetName().Name == assemblyName)
                {
                    return assembly;
                }
            }
            try
            {
                return Assembly.Load(new AssemblyName(assemblyName));
            }
            catch (Exception)
            {
                Debug.LogError(string.Format("ClassLoader can not find assembly {0}", assemblyName));
                return null;
            }
        }

        private Type FindTypeInLoadedAssemblies(string typeFullName)
        {
            foreach (var assembly in m_dynamicAssemblyList)
            {
                var type = assembly.GetType(typeFullName, false);
                if (type != null)
                {
                    return type;
                }
            }
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var type = assembly.GetType(typeFullName, false);
                if (type != null)
                {
                    return type;
                }
            }
            // A name without its namespace (a controller desc may give typeof(T).Name): the game's
            // own type of that name.
            if (typeFullName.IndexOf('.') < 0)
            {
                var gameAssembly = FindAssembly("Assembly-CSharp");
                return gameAssembly != null ? Array.Find(gameAssembly.GetTypes(), type => type.Name == typeFullName) : null;
            }
            return null;
        }
    }
}
