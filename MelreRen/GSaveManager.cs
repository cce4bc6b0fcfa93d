namespace MelreRen
{
	// The collected amount of an item is its quantity in the inventory.
	public class GSaveManager
	{
		public static GSaveManager Instance { get; } = new GSaveManager();

		public int? GetItemCollectedAmount(GItem item)
		{
			return MelreRenShortcuts.Inventory.GetItemQuantity(item);
		}
	}
}
