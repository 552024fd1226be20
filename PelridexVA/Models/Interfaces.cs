/*
 * Contracts for platform services: an app variant's title and name, a device's model identifier,
 * and five marker interfaces with no members.
 */
namespace Pelridex.VA.Models
{
	public interface IAppVariant
	{
		string Title { get; }
		string Name { get; }
	}

	public interface IDeviceInfoSpecial
	{
		/// <summary>
		/// The hardware identifier, e.g. "iPhone14,2".
		/// </summary>
		string ModelIdentifier { get; }
	}

	public interface ITextToSpeech { }

	public interface IDeviceLog { }

	public interface IBrightnessService { }

	public interface IScreenBehavior { }

	public interface IAppVibration { }
}
