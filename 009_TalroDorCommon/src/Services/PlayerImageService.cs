/*
 * Maps a player name to a face or body image file found under the application's Images folders.
 * The file lists are read once, so files added afterwards are not seen until the process restarts.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;

namespace TalroDor.Common.Services
{
    public class PlayerImageService : IPlayerImageService
    {
        private const string FaceImagesFolder = "Images\\Face";
        private const string BodyImagesFolder = "Images\\Body";

        private static readonly List<string> FaceImages;
        private static readonly List<string> BodyImages;

        /// <summary>
        /// Runs once before first use; creating missing folders keeps GetFiles from throwing and
        /// leaves the lists empty.
        /// </summary>
        static PlayerImageService()
        {
            var baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var faceFolderPath = Path.Combine(baseDirectory, FaceImagesFolder);
            var bodyFolderPath = Path.Combine(baseDirectory, BodyImagesFolder);
                
            if (!Directory.Exists(faceFolderPath))
            {
                Directory.CreateDirectory(faceFolderPath);
            }

            if (!Directory.Exists(bodyFolderPath))
            {
                Directory.CreateDirectory(bodyFolderPath);
            }

            FaceImages = Directory.GetFiles(faceFolderPath).ToList();
            BodyImages = Directory.GetFiles(bodyFolderPath).ToList();
        }

        public string GetFaceImage(string playerName)
        {
            // Matches case-insensitively against the whole path from GetFiles, folders included,
            // so a name like "images" matches the first file. An empty name also matches the first
            // file.
            var face = FaceImages.FirstOrDefault(fileName => fileName.ToLower().Contains(playerName.ToLower()));

            if (face == null) return null;

            var fileInfo = new FileInfo(face);

            return fileInfo.FullName;
        }

        public string GetBodyImage(string playerName)
        {
            var body = BodyImages.FirstOrDefault(fileName => fileName.ToLower().Contains(playerName.ToLower()));

            if (body == null) return null;

            var fileInfo = new FileInfo(body);

            return fileInfo.FullName;
        }
    }
}
