using System.Threading.Tasks;
using System.Web;



namespace TalroDor.Web.Common.Interfaces {
    /// <summary>
    /// Interface for azure blob service.
    /// </summary>
    public interface IAzureBlobService {
        /// <summary>
        /// Method for uploading image.
        /// </summary>
        Task<string> UploadImage(HttpPostedFileBase image, string namePrefix, int ownerUserId, string notes = null);
        
        /// <summary>
        /// Method for deleting azure blob object.
        /// </summary>
        Task<bool> Delete(string path);
    }
}
