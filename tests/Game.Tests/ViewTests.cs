using System;
using System.IO;
using System.Linq;
using System.Reflection;
using FairyGUI;
using Xunit;

namespace Game.Tests
{
    public class ViewTests
    {
        // Every binder registered as SettingManager.Awake does, every package added, and every component
        // that has a binder class made from its url: each field the binder binds is set.
        [Fact]
        public void EveryComponentBindsItsFields()
        {
            Assembly game = typeof(DataHandlerUtils).Assembly;
            foreach (Type binder in game.GetTypes().Where(t => t.Name.EndsWith("UIBinder")))
                binder.GetMethod("BindAll").Invoke(null, null);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "UI"), "*.xml"))
                UIPackage.AddPackage(Path.GetFileNameWithoutExtension(file));

            var components = game.GetTypes().Where(t => typeof(GComponent).IsAssignableFrom(t) && t.GetField("URL") != null
                && game.GetType(t.Namespace + "." + t.Namespace + "Binder") != null).ToList();
            Assert.True(components.Count > 40, components.Count.ToString());
            foreach (Type type in components)
            {
                GObject obj = UIPackage.CreateObjectFromURL((string)type.GetField("URL").GetValue(null));
                Assert.True(type.IsInstanceOfType(obj), type.FullName);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                    .Where(f => typeof(GObject).IsAssignableFrom(f.FieldType) || f.FieldType == typeof(Controller) || f.FieldType == typeof(Transition)))
                {
                    object value = field.GetValue(obj);
                    Assert.True(value != null && field.FieldType.IsInstanceOfType(value), type.FullName + "." + field.Name);
                }
            }
        }
    }
}
