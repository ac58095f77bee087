/*
 * Sets up a root directory for stored files, then creates unique file names, deletes files and
 * maps paths into that root. Initialize must run first, because every other member combines names
 * with the root and extensions it stores. Initialize also removes any leading dot from the
 * extensions, so names can be built as name + "." + extension.
 */
using System;
using System.IO;
using System.Data.SqlTypes;

namespace Renmevik.Library
{
    internal class FileRepository
    {
        private string m_fileRootDir;
        private string m_docFileSuffix;
        private string m_ttFileSuffix;

        /// <summary>
        /// Throws ArgumentNullException when rootDir is null or empty. When the directory is
        /// missing and autoCreateDir is false, it throws LibraryCoreException. Both extensions must
        /// be non-null, because StartsWith is called on them.
        /// </summary>
        public void Initialize(string rootDir, bool autoCreateDir, string docFileExtension, string ttFileExtension)
        {
            if (string.IsNullOrEmpty(rootDir))
            {
                throw new ArgumentNullException("FileRepository.Initialize");
            }

            if (!Directory.Exists(rootDir))
            {
                if (!autoCreateDir)
                {
                    // This goes through the internal LibraryCoreException constructor that takes a
                    // server error code, so the exception reports the LIBSERVER_REMOTE_ERRORS
                    // class.
                    throw new Library.LibraryCoreException(Library.Data.LibraryServerError.ErrorCodes.ERR_POOL_BAD_ROOT_PATH, string.Format("Bad root path set for local file repository ({0} repository): read-only, does not exist or privilege error", rootDir));
                }
                Directory.CreateDirectory(rootDir);
            }
            m_fileRootDir = rootDir;
            m_docFileSuffix = docFileExtension;
            m_ttFileSuffix = ttFileExtension;

            // Only one leading dot is removed: ".xml" becomes "xml", and "..xml" becomes ".xml".
            if (m_docFileSuffix.StartsWith("."))
            {
                m_docFileSuffix = m_docFileSuffix.Substring(1);
            }
            if (m_ttFileSuffix.StartsWith("."))
            {
                m_ttFileSuffix = m_ttFileSuffix.Substring(1);
            }
        }

        public string FileRootDirPath
        {
            get { return m_fileRootDir; }
        }

        /// <summary>
        /// The name is a GUID in "N" format (32 hex digits, no hyphens), with "prefix__" in front
        /// when optIdPrefix is nonzero, plus the extension. For example, 42 with forDocument gives
        /// "42__&lt;32 hex&gt;.xml". Only the document suffix is tested for emptiness, so an empty
        /// document suffix drops the extension for both kinds of file.
        /// </summary>
        public string CreateInternalPersistencyFilename(bool absolutePath, int optIdPrefix, bool forDocument)
        {
            string finalFilename = null;

            if (optIdPrefix == 0)
            {
                if (string.IsNullOrEmpty(m_docFileSuffix))
                {
                    finalFilename = string.Format("{0}", Guid.NewGuid().ToString("N"));
                }
                else
                {
                    finalFilename = string.Format("{0}.{1}", Guid.NewGuid().ToString("N"), (forDocument ? m_docFileSuffix : m_ttFileSuffix));
                }
            }
            else
            {
                if (string.IsNullOrEmpty(m_docFileSuffix))
                {
                    finalFilename = string.Format("{0}__{1}", optIdPrefix, Guid.NewGuid().ToString("N"));
                }
                else
                {
                    finalFilename = string.Format("{0}__{1}.{2}", optIdPrefix, Guid.NewGuid().ToString("N"), (forDocument ? m_docFileSuffix : m_ttFileSuffix));
                }
            }

            if (absolutePath)
            {
                return Path.Combine(m_fileRootDir, finalFilename);
            }
            else
            {
                return finalFilename;
            }
        }

        /// <summary>
        /// Any exception gives false. File.Delete does not throw for a file that does not exist, so
        /// that case returns true.
        /// </summary>
        public bool DeleteFile(string filename)
        {
            try
            {
                File.Delete(Path.Combine(m_fileRootDir, filename));
                return true;
            }
            catch(Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Any directory part of the input is dropped and only the file name is kept. For example,
        /// "old/dir/a.xml" becomes root + "a.xml".
        /// </summary>
        public string GetAbsolutePathWithCurrentDocumentDirectory(string docFilePath)
        {
            string filenameToAppend = Path.GetFileName(docFilePath);
            return Path.Combine(m_fileRootDir, filenameToAppend);
        }
    }
}
