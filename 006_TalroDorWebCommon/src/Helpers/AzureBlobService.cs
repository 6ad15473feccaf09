using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using System.Web;

using Azure.Identity;
using Azure.Storage.Blobs;
using Azure.Storage.Blobs.Models;

using TalroDor.Web.Common.Interfaces;


namespace TalroDor.Web.Common.Helpers
{
	public class AzureBlobService : IAzureBlobService
	{
		const string UserImageContainer = "userimages";
		const string StorageAccount = "talrodorstorage";

		private BlobServiceClient GetClient()
		{
			var client = new BlobServiceClient(new Uri($"https://{StorageAccount}.blob.core.windows.net"), new DefaultAzureCredential());

			return client;
		}

		public async Task<string> UploadImage(HttpPostedFileBase image, string namePrefix, int ownerUserId, string notes = null)
		{
			try
			{
				// Get container client
				BlobContainerClient containerClient = GetClient().GetBlobContainerClient(UserImageContainer);

				// Create a unique name for the blob
				string blobName = $"{namePrefix}_{Guid.NewGuid()}{Path.GetExtension(image.FileName)}";

				// Get the blob client for the specific blob
				BlobClient blobClient = containerClient.GetBlobClient(blobName);

				// Upload the file
				await blobClient.UploadAsync(image.InputStream);

				// Preserve content type on the blob
				var headers = new BlobHttpHeaders { ContentType = image.ContentType };
				await blobClient.SetHttpHeadersAsync(headers);

				// Create metadata dictionary
				var metadata = new Dictionary<string, string>
				{
					{ "UserId", ownerUserId.ToString(CultureInfo.InvariantCulture) }
				};

				// Add notes to metadata if they are provided
				if (!string.IsNullOrWhiteSpace(notes))
				{
					metadata.Add("Notes", notes);
				}

				// Set the metadata on the blob
				await blobClient.SetMetadataAsync(metadata);

				return blobClient.Uri.ToString();
			}
			catch (Exception)
			{
				return null;
			}
		}

		public async Task<bool> Delete(string path)
		{
			string blobName = new Uri(path).AbsolutePath;

			// Remove the container name from the start of the path, if it exists.
			string prefix = $"/{UserImageContainer}/";

			if (blobName.StartsWith(prefix))
			{
				blobName = blobName.Replace(prefix, string.Empty);
			}
			else if (blobName.StartsWith("/"))
			{
				blobName = blobName.Substring(1);
			}

			try
			{
				return (await GetClient().GetBlobContainerClient(UserImageContainer).DeleteBlobIfExistsAsync(blobName)).Value;
			}
			catch
			{
				return false;
			}
		}
	}
}
