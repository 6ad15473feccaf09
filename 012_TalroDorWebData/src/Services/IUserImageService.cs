/*
 * Declares lookup, listing, saving and deletion of user images by Guid or user id. A second
 * listing overload also takes an ImageType.
 */
using TalroDor.Web.Data.Enums;
using TalroDor.Web.FrostyApi.Data.Common.Enums;
using TalroDor.Web.Data.Models;
using System;
using System.Collections.Generic;

namespace TalroDor.Web.Data.Services
{
    public interface IUserImageService
    {
        UserImage GetImage(Guid id);

        IEnumerable<UserImage> GetImages(int userId);

        IEnumerable<UserImage> GetImages(int userId, ImageType imageType);

        void SaveImage(UserImage userImage);

        void DeleteImage(Guid id);
    }
}
