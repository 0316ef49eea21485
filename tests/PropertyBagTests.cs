using System.ComponentModel;
using System.IO;
using Autodesk.AutoCAD.Customization;
using Xunit;

namespace Quatania.Tests
{
	public class PropertyBagTests
	{
		/// <summary>The property pane's path: the element fills a bag (FillPropertyBag), the grid edits a row through the
		/// bag's property descriptors; a refused edit leaves the element as it was, an accepted one reaches it and marks the
		/// file modified.</summary>
		[Fact]
		public void AnEditInThePropertyBagReachesTheMenuAndARefusedOneDoesNot()
		{
			string dir = Path.Combine(Path.GetTempPath(), "bag-" + System.Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string file = Path.Combine(dir, "main.cuix");
			File.Copy((string)Autodesk.AutoCAD.ApplicationServices.Application.GetSystemVariable("MENUNAME") + ".cuix", file);
			CustomizationSection cs = new CustomizationSection(file);
			PopMenu menu = (PopMenu)cs.MenuGroup.PopMenus[0];
			PropertyBag bag = new PropertyBagWithObjects(cs);
			menu.FillPropertyBag(bag);
			PropertySpec nameRow = bag.Properties.GetProperty("Name");
			PropertyDescriptor name = TypeDescriptor.GetProperties(bag)[nameRow.Name];
			Assert.Equal(menu.Name, name.GetValue(bag));

			bag.BeforeSetValue += (s, e) => e.Invalid = ((string)e.Value).Length == 0;
			name.SetValue(bag, "");
			Assert.Equal("File", menu.Name);
			Assert.False(cs.IsModified);

			name.SetValue(bag, "Archive");
			Assert.Equal("Archive", menu.Name);
			Assert.True(cs.IsModified);
			Assert.Equal(menu, ((PropertySpecWithMemberNameAndObject)nameRow).Obj);
		}
	}
}
