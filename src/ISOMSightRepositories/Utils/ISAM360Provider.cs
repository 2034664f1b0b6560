using System.Threading.Tasks;

namespace ISOMSightRepositories.Utils
{
    /// <summary>
    /// ISAM360Provider: the platforms that measure a client's devices (SAM360, SAMLive)
    /// </summary>
    public interface ISAM360Provider
    {
        /// <summary>
        /// Creates an organisation on SAM360 and answers its id
        /// </summary>
        Task<int> CreateOrganisationAsync(string pName);

        Task SetOrganisationActiveAsync(int pOrganisationId, bool pActive);

        /// <summary>
        /// Creates a user of the organisation on SAM360 and answers its id
        /// </summary>
        Task<int> CreateUserAsync(int pOrganisationId, string pEmail);

        Task DeactivateUserAsync(int pUserId);

        /// <summary>
        /// The address that signs the SAM360 user in
        /// </summary>
        Task<string> GetSignInUrlAsync(int pUserId);

        /// <summary>
        /// The address that signs the company's user in on SAMLive
        /// </summary>
        Task<string> GetSAMLiveSignInUrlAsync(string pCompanyName, string pEmail);
    }
}
