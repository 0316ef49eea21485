using System;
using System.Collections;
using System.Resources;
using System.Windows.Forms;

namespace Autodesk.AutoCAD.Customization {
    /// <summary>
    /// Implements the Category combo-box in the CUI Command List tab.
    /// </summary>
    /// <remarks>
    /// This is where we support custom command grouping via the editor.  Examples
    /// of this will be commands specific to particular "verticals" like LT, MAP,
    /// ETRANSMIT, or custom applications developed with commands like NEW_A360_MENU.
    /// Command filter order is always:
    ///
    ///   * All Commands
    ///   * Core Commands
    ///   * Vertical Commands   /// This may included LT vs. Full AutoCAD, ETRANSMIT, etc.
    ///   * Legacy Commands     /// May not be considered part of the initial implementation.
    ///
    /// <p>
    /// There is separate explicit logic for the Core, LT, and ETRANSMIT filtering that
    /// is not shared with custom verticals.  For the standard filtering, the values and
    /// resource strings should remain as they are.  If custom verticals are intended to
    /// to map to one or more of the Core/LT/ETRANSMIT categories, then they could combine
    /// the string values associated with those values with comma-separated values.
    /// </p>
    /// <p>
    /// For custom verticals, we will prefer to use another "bit" for it so that it makes
    /// no sense (user error) to assign multiple custom verticals to a single command.
    /// </p>
    /// </remarks>
    public class CategorySelector : SeparatorComboBox {
        //
        // The first two entries of the combo-box are defined outside of ObjectARX and cannot
        // be changed.  These must always have the first two values of their behaviors.
        //

        private string kAllCommands;
        private string kAllCommandsAndControls;
        /// <summary>
        /// Combo layout: entries 0 and 1 are fixed, then the verticals from index 2, then the two
        /// control-type entries, then the legacy entry last.
        /// </summary>
        private const int kFirstVerticalIndex = 2;
        private ArrayList m_verticals;

        public CategorySelector() {
            ResourceManager rm = new ResourceManager(typeof(CommandListControl));
            this.kAllCommands = rm.GetString("categorySelector.AllCommands");
            this.kAllCommandsAndControls = rm.GetString("categorySelector.AllCommandsAndControls");
            this.setSeparators();
            this.Reset();
        }

        private const int kNumberOfControlTypes = 2; // currently Menu and Toolbar.

        /// <summary>
        /// Separators go after the verticals and after the control types. With 3 verticals they
        /// fall at 5 and 7.
        /// </summary>
        private void setSeparators() {
            this.ClearSeparators();
            int numberOfVerticals = this.m_verticals == null ? 0 : this.m_verticals.Count;
            this.SetSeparator(kFirstVerticalIndex + numberOfVerticals);
            this.SetSeparator(kFirstVerticalIndex + numberOfVerticals + kNumberOfControlTypes);
        }

        public CommandListFilter.CommandGroup commandGroupFromIndex(int comboBoxSelection) {
            // Vertical number is the combo index minus 2, so index 4 maps to vertical 2.
            return CommandListFilter.verticalCommandGroup(comboBoxSelection - kFirstVerticalIndex);
        }

        public void Reset() {
            // Revert to default value.
            this.Text = this.kAllCommands;
        }

        public void SetToLegacy() {
            // Legacy is taken to be the last item. An empty list gives -1, which clears the
            // selection.
            int index = this.Items.Count - 1;
            this.SelectedIndex = index;
        }

        public CommandListFilter.CommandGroup commandGroupFor2(string verticalName) {
            // An unknown name, or no verticals yet, yields Any.
            int index = this.m_verticals == null ? -1 : this.m_verticals.IndexOf(verticalName);
            if (-1 != index) {
                return commandGroupFromIndex(kFirstVerticalIndex + index);
            }
            return CommandListFilter.CommandGroup.Any;  // placeholder case.
        }

        /// <summary>
        /// A group is added only when the lookup result equals the enum's default value.
        /// </summary>
        public CommandListFilter.CommandGroup commandGroupFor(string verticalName) {
            CommandListFilter.CommandGroup result = commandGroupFor2(verticalName);

            // no such command group, adding it.
            return result != default(CommandListFilter.CommandGroup) ? result : addCommandGroup(verticalName);
        }

        public CommandListFilter.CommandGroup addCommandGroup(string verticalName) {
            if (this.m_verticals == null) {
                this.m_verticals = new ArrayList();
            }
            // A duplicate name inserts nothing and returns the existing group.
            if (this.m_verticals.Contains(verticalName)) {
                return commandGroupFor(verticalName);
            }
            // Inserted right after the existing verticals, before the control types. The group is
            // taken from the index before the name is added. With 1 vertical, insertion is at 3,
            // which is vertical 1.
            int indexOfInsertion = kFirstVerticalIndex + this.m_verticals.Count;
            CommandListFilter.CommandGroup result = commandGroupFromIndex(indexOfInsertion);
            this.m_verticals.Add(verticalName);
            ResourceManager resources = new ResourceManager(typeof(CategorySelector));
            // The resource is a format string that takes the vertical name.
            string combinedName = String.Format(resources.GetString("PROMPT_Vertical_Commands_Suffix"), verticalName);
            this.Items.Insert(indexOfInsertion, combinedName);
            // Adding a vertical shifts both separators down by one.
            this.setSeparators();
            return result;
        }

        /// <summary>
        /// Compares the displayed text, so this follows Reset as well as selecting the first entry.
        /// </summary>
        public bool IsAllCommands { get => this.kAllCommands == this.Text; }
        public bool ControlsIncludedInFilter { get => this.filter().IncludesAnyControls; }

        public CommandListFilter filter() {
            int numberOfVerticals = this.m_verticals == null ? 0 : this.m_verticals.Count;
            // A new filter is built from the current selection on every call.
            return new CommandListFilter(this.SelectedIndex, kFirstVerticalIndex, numberOfVerticals);
        }
    }
}
