/*
 * Sends a message with an integer rating and text, and returns a success flag.
 */
using System.Threading.Tasks;

namespace GalmeDor.Contracts.Repositories
{
    namespace New
    {
        public interface IMailgunRepository
        {
            Task<bool> SendMessage(int rating, string text);
        }
    }
}
