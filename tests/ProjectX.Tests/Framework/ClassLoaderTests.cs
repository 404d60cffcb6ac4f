/*
 * Checks ClassLoader's name handling: TypeDNName splits an "assembly@full type name" string at the
 * @, CreateInstance builds the named type, and LoadType also finds a bare type name among the
 * loaded assemblies.
 */
using EllaLio.ProjectX.Runtime.UI;
using EllaLio.ProjectX.Static;
using EllaLio.ZendaNex.Runtime;
using EllaLio.ZendaNex.Runtime.UI;
using Xunit;

namespace ProjectX.Tests.Framework
{
    public class ClassLoaderTests
    {
        [Fact]
        public void CreatesAGameTypeByItsAssemblyQualifiedName()
        {
            // The UI task register, made by name before the login starts.
            var registerType = new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.Runtime.UI.ProjectXUITaskRegister");
            // The part before the @ is the assembly, the rest the full type name.
            Assert.Equal("Assembly-CSharp", registerType.m_assemblyName);
            Assert.Equal("EllaLio.ProjectX.Runtime.UI.ProjectXUITaskRegister", registerType.m_typeFullName);

            var register = ClassLoader.Instance.CreateInstance(registerType);
            Assert.IsType<ProjectXUITaskRegister>(register);
        }

        [Fact]
        public void FindsANameWithoutAssemblyInTheLoadedAssembliesAndRejectsUnknownOnes()
        {
            // The entry UI controller, as the entry task names it for its layer.
            var type = ClassLoader.Instance.LoadType(new TypeDNName("EllaLio.ProjectX.Static.ProjectXGameEntryUIController"));
            Assert.Equal(typeof(ProjectXGameEntryUIController), type);
            Assert.True(typeof(UIControllerBase).IsAssignableFrom(type));

            // An unknown type in a known assembly, or a known type in an unknown assembly, gives
            // null rather than an exception.
            Assert.Null(ClassLoader.Instance.LoadType(new TypeDNName("Assembly-CSharp@EllaLio.ProjectX.NoSuchType")));
            Assert.Null(ClassLoader.Instance.CreateInstance(new TypeDNName("NoSuchAssembly@EllaLio.ProjectX.Runtime.UI.ProjectXUITaskRegister")));
        }
    }
}
