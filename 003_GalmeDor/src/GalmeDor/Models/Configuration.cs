/*
 * A SQLite row holding only ConfigurationId, a primary key that the caller sets because it is not
 * auto-incremented.
 */
using Newtonsoft.Json;
using GalmeDor.Contracts.Models;
using SQLite;

namespace GalmeDor.Models
{
	public class Configuration : IConfiguration
	{
		[SQLite.PrimaryKey]
		public int ConfigurationId { get; set; }
	}
}
