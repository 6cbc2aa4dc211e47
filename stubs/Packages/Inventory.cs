// Replacement for the S_Inventory package: a bag and a skill bar of item stacks, counted by the item object's name.
using UnityEngine;

namespace S_Inventory
{
	/// <summary>Slots that each hold one item name and how many of it.</summary>
	public class ItemSlots : MonoBehaviour
	{
		public int slotCount = 8;
		string[] items;
		int[] amounts;

		string[] Items { get { if (items == null) { items = new string[slotCount]; amounts = new int[slotCount]; } return items; } }

		/// <summary>Adds to the slot that holds the name, else to the first free one; false when none is.</summary>
		internal bool Stack(string name, int amount)
		{
			int slot = System.Array.IndexOf(Items, name);
			if (slot < 0) slot = System.Array.IndexOf(items, null);
			if (slot < 0) return false;
			items[slot] = name;
			amounts[slot] += amount;
			return true;
		}

		public int Count(string name)
		{
			int total = 0;
			for (int i = 0; i < Items.Length; i++)
				if (items[i] == name) total += amounts[i];
			return total;
		}

		public bool CheckItem(string name, int amount) { return Count(name) >= amount; }

		public void removeItem(string name, int amount)
		{
			for (int i = 0; i < Items.Length && amount > 0; i++)
			{
				if (items[i] != name) continue;
				int taken = System.Math.Min(amount, amounts[i]);
				RemoveAt(i, taken);
				amount -= taken;
			}
		}

		/// <summary>A slot that runs empty is free again.</summary>
		protected void RemoveAt(int slot, int amount)
		{
			amounts[slot] -= amount;
			if (amounts[slot] <= 0) { amounts[slot] = 0; items[slot] = null; }
		}

		public string ItemAt(int slot) { return Items[slot]; }
	}

	public class SkillBar : ItemSlots
	{
		public bool CheckSkillSlot(string name) { return Count(name) > 0; }
		public void RemoveFromSkillSlot(int slot, int amount) { if (ItemAt(slot) != null) RemoveAt(slot, amount); }
	}

	public class InventoryManager : ItemSlots
	{
		/// <summary>With toSkillBar the item stacks into the skill bar ("SkillBarC#") where it can, else into the bag.</summary>
		public void AddItem(Transform item, bool toSkillBar)
		{
			string name = item.name.Replace("(Clone)", "");
			GameObject bar = GameObject.Find("SkillBarC#");
			if (toSkillBar && bar != null && bar.GetComponent<SkillBar>().Stack(name, 1)) return;
			Stack(name, 1);
		}
	}

	public class InventoryUI : MonoBehaviour { }
}
