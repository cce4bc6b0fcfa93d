/*
 * Contract for a named, hideable parameter with a default value and an editable description.
 */
namespace MelreRen
{
	public interface IGameParameter
	{
		string Name { get; set; }
		bool Hidden { get; }
		object GetDefaultValue();
		string GetDescription();
		void SetDescription(string description);
		void ResetOnChangedEvent();
	}
}
