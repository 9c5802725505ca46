/*
 * Lists each control class in src that looks up a LayoutRoot canvas, then checks that
 * Themes/Generic.xaml has one Style targeting it whose template holds a Canvas of that name.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Xunit;

namespace CurveMenuPanel.Tests
{
	/// <summary>
	/// WPF does not run here, so this reads the sources: a control whose template lacks the
	/// LayoutRoot canvas throws "Couldn't find LayoutRoot" in OnApplyTemplate.
	/// </summary>
	public class ThemeTests
	{
		[Fact]
		public void EveryControlThatLooksUpLayoutRootHasAStyleWithThatCanvas()
		{
			var root = new DirectoryInfo(AppContext.BaseDirectory);
			// Walks up from the test output folder to the one holding the solution file, so src is
			// found wherever the tests run.
			while (!File.Exists(Path.Combine(root.FullName, "CurveMenuPanel.sln")))
			{
				root = root.Parent;
			}
			var src = Path.Combine(root.FullName, "src");
			XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";
			var theme = XDocument.Load(Path.Combine(src, "Themes", "Generic.xaml"));

			// Only files directly in src are read; from CurveMenuItem.cs this yields
			// "CurveMenuItem".
			var controls = Directory.GetFiles(src, "*.cs")
				.Select(File.ReadAllText)
				.Where(code => code.Contains("GetTemplateChild<Canvas>(\"LayoutRoot\")"))
				.Select(code => Regex.Match(code, @"class (\w+) : Control").Groups[1].Value)
				.ToList();
			// Keeps the loop from passing with nothing checked.
			Assert.NotEmpty(controls);

			foreach (var control in controls)
			{
				// Assert.Single also fails when two styles target the same control.
				var style = Assert.Single(theme.Root.Elements(), e => e.Name.LocalName == "Style"
					&& (string)e.Attribute("TargetType") == "{x:Type local:" + control + "}");
				Assert.Contains(style.Descendants(), e => e.Name.LocalName == "Canvas"
					&& (string)e.Attribute(x + "Name") == "LayoutRoot");
			}
		}
	}
}
