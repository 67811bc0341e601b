/*
 * Checks that each UI component class binds its fields. The game's sources are scanned with
 * regular expressions for each class's ConstructFromXML, collecting the names assigned from
 * GetChildAt, GetControllerAt or GetTransitionAt. Then every binder is registered, every package
 * in Resources/UI is added, and each component is created from its URL. Each collected field must
 * be non-null and of its declared type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using FairyGUI;
using Xunit;

namespace Game.Tests
{
    public class ViewTests
    {
        // The fields each binder class binds in ConstructFromXML, read from its source: namespace.class -> fields.
        private static Dictionary<string, List<string>> BoundFields()
        {
            string dir = AppContext.BaseDirectory;
            // Walks up the parent folders from the test binary folder until it reaches the one
            // whose src folder holds Game.csproj.
            while (!File.Exists(Path.Combine(dir, "src", "Game.csproj")))
                dir = Path.GetDirectoryName(dir);
            var result = new Dictionary<string, List<string>>();
            foreach (string file in Directory.GetFiles(Path.Combine(dir, "src"), "*.cs", SearchOption.AllDirectories))
            {
                string code = File.ReadAllText(file);
                // Only the first namespace in a file is used. A file with none contributes
                // nothing, because the loop condition checks ns.Success.
                Match ns = Regex.Match(code, @"namespace\s+(\w+)");
                // The pattern needs a colon after the name, so only classes that declare a base
                // type are found.
                MatchCollection classes = Regex.Matches(code, @"class\s+(\w+)\s*:");
                for (int i = 0; ns.Success && i < classes.Count; i++)
                {
                    // A class body runs from its declaration to the next class declaration, or to
                    // the file end. For example, with classes at offsets 10 and 400 in a
                    // 900-character file, the first spans 10 to 399 and the second 400 to 899.
                    int end = i + 1 < classes.Count ? classes[i + 1].Index : code.Length;
                    string body = code.Substring(classes[i].Index, end - classes[i].Index);
                    int construct = body.IndexOf("void ConstructFromXML(");
                    // The key namespace.class matches Type.FullName for a top-level class. The
                    // regex captures the left-hand name of assignments such as x =
                    // (GButton)GetChildAt(, where the cast is optional.
                    if (construct >= 0)
                        result[ns.Groups[1].Value + "." + classes[i].Groups[1].Value] = Regex.Matches(body.Substring(construct),
                            @"(\w+)\s*=\s*(\([\w.]+\))?\s*Get(Child|Controller|Transition)At\(").Select(m => m.Groups[1].Value).ToList();
                }
            }
            return result;
        }

        // Every binder registered as SettingManager.Awake does, every package added, and every component
        // that has a binder class made from its url: each field the binder binds is set, and of its type.
        [Fact]
        public void EveryComponentBindsItsFields()
        {
            Assembly game = typeof(DataHandlerUtils).Assembly;
            // Every type named ...UIBinder has its static BindAll invoked before any package
            // creates objects.
            foreach (Type binder in game.GetTypes().Where(t => t.Name.EndsWith("UIBinder")))
                binder.GetMethod("BindAll").Invoke(null, null);
            foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", "UI"), "*.xml"))
                UIPackage.AddPackage(Path.GetFileNameWithoutExtension(file));

            Dictionary<string, List<string>> bound = BoundFields();
            var components = game.GetTypes().Where(t => typeof(GComponent).IsAssignableFrom(t) && t.GetField("URL") != null
                // those that start their game logic when made need the running game: the tests that start it make them
                && t.GetMethod("ConstructFromResource").DeclaringType != t).ToList();
            // The test fails if 120 or fewer components pass the filter, and the failure message
            // shows the count.
            Assert.True(components.Count > 120, components.Count.ToString());
            foreach (Type type in components)
            {
                GObject obj = UIPackage.CreateObjectFromURL((string)type.GetField("URL").GetValue(null));
                Assert.True(type.IsInstanceOfType(obj), type.FullName);
                // The indexer throws if the source scan found no ConstructFromXML for this type.
                foreach (string name in bound[type.FullName])
                {
                    // Non-public fields are looked up too, so private bindings are checked as
                    // well.
                    FieldInfo field = type.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                    Assert.True(field != null, type.FullName + " " + name);
                    object value = field.GetValue(obj);
                    Assert.True(value != null && field.FieldType.IsInstanceOfType(value), type.FullName + "." + name);
                }
            }
        }
    }
}
