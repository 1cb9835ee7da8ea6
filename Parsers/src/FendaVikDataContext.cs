/*
 * Adds a parameterless constructor that connects with the connection string stored in application
 * settings.
 */
namespace Parsers
{
	public partial class FendaVikDataContext
	{
		public FendaVikDataContext() :
			base(Properties.Settings.Default.FendaVikConnectionString, mappingSource)
		{
		}
	}
}
