/*
 * Holds the app configuration: replace it, or read it either synchronously or asynchronously.
 */
using GalmeDor.Contracts.Models;
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Services
{
    public interface IConfigurationService
    {
        void UpdateConfiguration(IConfiguration Configuration);
        IConfiguration GetConfiguration();
        Task<IConfiguration> GetConfigurationAsync();
    }
}
