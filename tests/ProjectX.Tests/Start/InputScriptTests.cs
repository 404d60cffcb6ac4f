using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityHost;
using Xunit;

namespace ProjectX.Tests.Start
{
    /// <summary>
    /// UnityHost's --input: each action waits for its object (by name or path end) to be active,
    /// then clicks a button through its handlers or types into an input field with its events.
    /// </summary>
    [Collection(GameStartTests.Name)]
    public class InputScriptTests
    {
        [Fact]
        public void ActionsWaitForTheirObjectsThenClickAndType()
        {
            var file = Path.GetTempFileName();
            File.WriteAllLines(file, new[]
            {
                "# comment",
                "text InputScriptPanel/NameField  Ella Lio",
                "click \"InputScriptPanel/OkButton\"",
            });
            var script = InputScript.Load(file);
            File.Delete(file);

            var panel = new GameObject("InputScriptPanel");
            panel.SetActive(false);
            var field = new GameObject("NameField").AddComponent<InputField>();
            field.transform.SetParent(panel.transform, false);
            var button = new GameObject("OkButton").AddComponent<Button>();
            button.transform.SetParent(panel.transform, false);
            string changed = null, ended = null;
            int clicks = 0;
            field.onValueChanged.AddListener(s => changed = s);
            field.onEndEdit.AddListener(s => ended = s);
            button.onClick.AddListener(() => clicks++);
            try
            {
                script.Step();
                Assert.Null(changed);
                Assert.Contains("NameField", script.Pending);

                panel.SetActive(true);
                script.Step();
                Assert.Equal("Ella Lio", field.text);
                Assert.Equal("Ella Lio", changed);
                Assert.Equal("Ella Lio", ended);
                Assert.Equal(0, clicks);

                button.interactable = false;
                script.Step();
                Assert.Equal(0, clicks);
                button.interactable = true;
                script.Step();
                Assert.Equal(1, clicks);
                Assert.True(script.Done);
            }
            finally
            {
                Object.DestroyImmediate(panel);
            }
        }
    }
}
