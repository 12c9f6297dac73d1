using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Linq;
using System.Text;
using QuareVel.InstrumentManagement.SpeechFileManagement;
using QuareVel.Type1077.DataExchange;

namespace QuareVel.Type1077
{
   /// <summary>
   /// Tracks the instrument's directory and free space, and holds the speech images queued to add
   /// and the entries queued to remove until they are committed.
   /// </summary>
   public class InstrumentStorage
   {
      #region Fields

      private List<Type1077DirectoryEntry> _removeEntries;

      private List<SpeechImage> _addSpeechImages;

      #endregion

      #region Properties

      public List<Type1077DirectoryEntry> ExternalDirectoryEntries { get; private set; }

      public long FreeStorageSpace { get; set; }

      #endregion

      #region Constructors

      public InstrumentStorage()
      {
         _removeEntries = new List<Type1077DirectoryEntry>();
         _addSpeechImages = new List<SpeechImage>();
         ExternalDirectoryEntries = new List<Type1077DirectoryEntry>();
         FreeStorageSpace = 0;
      }

      #endregion

      #region Methods

      /// <summary>
      /// Queuing the same entry twice is ignored, so its size is counted only once when the free
      /// space after commit is worked out.
      /// </summary>
      public void QueueForRemove(Type1077DirectoryEntry fileEntry)
      {
         if (!_removeEntries.Contains(fileEntry))
         {
            _removeEntries.Add(fileEntry);
         }
      }

      /// <summary>
      /// Returns a copy, so callers can enumerate it while entries are still being queued.
      /// </summary>
      public IEnumerable<Type1077DirectoryEntry> GetFilesQueuedForRemoval()
      {
         return _removeEntries.ToList();
      }

      public void QueueForAdd(SpeechImage speechImage)
      {
         if (!_addSpeechImages.Contains(speechImage))
         {
            _addSpeechImages.Add(speechImage);
         }
      }

      public IEnumerable<SpeechImage> GetSpeechImageFilesForAddition()
      {
         return _addSpeechImages.ToList();
      }

      /// <summary>
      /// Matches file names ordinally, so case must match; returns null when no entry has that
      /// name.
      /// </summary>
      public Type1077DirectoryEntry GetFile(string fileName)
      {
         return ExternalDirectoryEntries.FirstOrDefault(f => string.CompareOrdinal(f.FileName, fileName) == 0);
      }

      /// <summary>
      /// Calculates the total amount of blocks required to store all the files in the table of content.
      /// </summary>
      /// <returns>Count in bytes.</returns>
      public long CalculateDiscSize()
      {
         // Free space is rounded up to whole blocks as well, so the total can exceed the raw byte
         // count.
         long discSize = GetExternalStorageSize(FreeStorageSpace);
         long totalFilesSize = 0;

         if (ExternalDirectoryEntries != null && ExternalDirectoryEntries.Any())
         {
            foreach (var entry in ExternalDirectoryEntries)
            {
               totalFilesSize += GetExternalStorageSize(entry.FileSize);
            }
         }

         return discSize + totalFilesSize;
      }

      /// <summary>
      /// Removed files free their whole rounded-up blocks and added images take theirs. Example:
      /// 10,000 free bytes, one 3,000 byte image to add, nothing removed: 10,000 - 4,096 - 512 =
      /// 5,392. The result can go below zero.
      /// </summary>
      public long CalculateFreeDiscSpaceAfterCommit()
      {
         long freeDiscSpaceInBytes = FreeStorageSpace;

         if (_removeEntries != null && _removeEntries.Any())
         {
            freeDiscSpaceInBytes = _removeEntries.Aggregate(freeDiscSpaceInBytes, (current, entry) => current + GetExternalStorageSize(entry.FileSize));
         }

         if (_addSpeechImages != null && _addSpeechImages.Any())
         {
            foreach (var file in _addSpeechImages)
            {
               // Images without a blob are skipped and take no space here.
               if (file.SpeechImageBlob != null)
               {
                  freeDiscSpaceInBytes -= GetExternalStorageSize(file.SpeechImageBlob.ImageLength);
               }
            }
         }

         // add another block, directory is a file too
         freeDiscSpaceInBytes -= 512;

         return freeDiscSpaceInBytes;
      }


      /// <summary>
      /// Gets the size of the external storage.
      /// Each file is stored in blocks with a size of 2048 bytes. Files which are smaller than 2048 bytes will
      /// occupy one entire block. Therefore the calculation of all occupied block size is necessary as well.
      /// </summary>
      /// <param name="sizeInBytes"></param>
      /// <returns></returns>
      private long GetExternalStorageSize(long sizeInBytes)
      {
         // Rounds up to a multiple of 2048: 1 gives 2048, 2048 gives 2048, 2049 gives 4096, 0
         // gives 0. The decimal division keeps the remainder that integer division would drop.
         return Convert.ToInt64(Math.Ceiling(sizeInBytes / (decimal)2048) * 2048);
      }

      /// <summary>
      /// Gets the instrument file name.
      /// </summary>
      /// <param name="fileName">Name of the file.</param>
      /// <returns></returns>
      internal static byte[] GetInstrumentFileName(string fileName)
      {
         Contract.Requires<ArgumentNullException>(!string.IsNullOrEmpty(fileName));

         // ASCII turns characters outside ASCII into '?'.
         var bytesName = new List<byte>(Encoding.ASCII.GetBytes(fileName));
         
         // Pads with zeros to 14 bytes; a name longer than 14 bytes is returned at its full length
         // and is not cut.
         for (var index = bytesName.Count; index < 0x0E; index++)
         {
            bytesName.Add(0x00);
         }

         return bytesName.ToArray();
      }

      /// <summary>
      /// Gets the speech file name.
      /// </summary>
      /// <param name="module">The module.</param>
      /// <param name="language">The language.</param>
      /// <param name="version">The version.</param>
      /// <returns></returns>
      internal static string GetSpeechFileName(string module, string language, long version)
      {
         // The version is zero-padded to four digits, so module "AB", language "EN" and version 7
         // give "ABEN0007.DAT".
         return string.Format("{0}{1}{2:0000}.DAT", module, language, version);
      }

      /// <summary>
      /// Gets the first speech image block.
      /// </summary>
      /// <param name="missingSpeechImage">The missing speech image.</param>
      /// <returns></returns>
      internal static byte[] GetFirstSpeechImageBlock(SpeechImage missingSpeechImage)
      {
         if (missingSpeechImage == null || missingSpeechImage.SpeechImageBlob == null || missingSpeechImage.SpeechImageBlob.Image == null)
         {
            // An image with no data gives an empty block rather than an exception.
            return new byte[] { };
         }

         try
         {
            string instrumentFileName = string.Format("{0}", GetSpeechFileName(missingSpeechImage.ModuleName, missingSpeechImage.Language, missingSpeechImage.Version));
            // PadRight only pads, so a name longer than 14 characters makes the size field start
            // later.
            instrumentFileName = instrumentFileName.PadRight(14, '\0');

            List<byte> firstBlock = new List<byte>();
            firstBlock.AddRange(Encoding.ASCII.GetBytes(instrumentFileName));

            uint fileSize;
            if (missingSpeechImage.SpeechImageBlob != null && missingSpeechImage.SpeechImageBlob.Image != null)
            {
               fileSize = Convert.ToUInt32(missingSpeechImage.SpeechImageBlob.Image.Length);
               // The four-byte size follows the 14-byte name, so the header is 18 bytes before the
               // padding.
               firstBlock.AddRange(DataConverter.GetByteArray(fileSize));
            }

            // Fills the rest of the 512-byte block; if the header were ever longer than 512 bytes,
            // the count would be negative and no padding would be added.
            var paddingBytes = 512 - firstBlock.Count;
            for (int i = 0; i < paddingBytes; i++)
            {
               // add out-of-range bytes
               firstBlock.Add(0xFF);
            }

            return firstBlock.ToArray();
         }
         catch (System.Exception)
         {

            throw;
         }
      }

      #endregion
   }
}
