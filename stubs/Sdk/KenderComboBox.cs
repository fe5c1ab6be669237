// Stand-in for the Kender uGUI combo box asset (Kender.uGUI): items with a caption and a select
// action; setting SelectedIndex selects that item, shows its caption on the box's button
// ("Button/ComboButton/Text", where the scene has it) and runs its OnSelect. Draws nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Kender.uGUI
{
	public class ComboBoxItem
	{
		public string Caption;
		public Action OnSelect;

		public ComboBoxItem(string caption)
		{
			Caption = caption;
		}
	}

	public class AComboBox : MonoBehaviour
	{
		readonly List<ComboBoxItem> items = new List<ComboBoxItem>();
		int selectedIndex = -1;

		public void AddItems(params ComboBoxItem[] list)
		{
			items.AddRange(list);
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < 0 || value >= items.Count) {
					throw new ArgumentOutOfRangeException(nameof(value));
				}
				selectedIndex = value;
				var caption = transform.Find("Button/ComboButton/Text");
				if (caption != null && caption.GetComponent<UnityEngine.UI.Text>() != null) {
					caption.GetComponent<UnityEngine.UI.Text>().text = items[value].Caption;
				}
				items[value].OnSelect?.Invoke();
			}
		}
	}
}
