/*
 * Builds a company and application folder pair under the machine-wide common application data
 * folder and creates both when the object is constructed. A newly created company folder gets a
 * Modify allow rule for the built-in Users group. A newly created app folder gets an inheritable
 * Modify rule for that group, but only when allUsers is true. Folders that already exist are left
 * as they are, so their permissions are not touched. The parameterless constructor takes the
 * company and product names from Misc and sets allUsers.
 */
using System;
using System.Security.AccessControl;
using System.Security.Principal;
using System.IO;

namespace UtilityLib
{
    public class CommonAppData
    {
        /// <summary>
        /// Resolved once per process; both path properties combine it with the stored names on
        /// every access.
        /// </summary>
        private static readonly string baseFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private string _appFolder;
        private string _companyFolder;

        public CommonAppData() : this(Misc.CompanyName, Misc.ProductName, true) { }
        /// <summary>
        /// This two-name form passes false, so a new app folder gets no Users rule.
        /// </summary>
        public CommonAppData(string companyFolder, string applicationFolder) : this(companyFolder, applicationFolder, false) { }
        public CommonAppData(string companyFolder, string appFolder, bool allUsers)
        {
            _appFolder = appFolder;
            _companyFolder = companyFolder;
            CreateFolders(allUsers);
        }

        public string AppFolderPath
        {
            get { return Path.Combine(CompanyFolderPath, _appFolder); }
        }

        public string CompanyFolderPath
        {
            get { return Path.Combine(baseFolder, _companyFolder); }
        }

        private void CreateFolders(bool allUsers)
        {
            // The built-in Users group, shared by both access rules below.
            var sid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            if (!Directory.Exists(CompanyFolderPath))
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(CompanyFolderPath);
                DirectorySecurity security = directoryInfo.GetAccessControl();
                // Without inheritance flags this rule covers the company folder itself, not the
                // files and folders inside it.
                var rule = new FileSystemAccessRule(sid, FileSystemRights.Modify, AccessControlType.Allow);
                bool modified;
                security.ModifyAccessRule(AccessControlModification.Add, rule, out modified);
                directoryInfo.SetAccessControl(security);
            }
            if (!Directory.Exists(AppFolderPath))
            {
                DirectoryInfo directoryInfo = Directory.CreateDirectory(AppFolderPath);
                if (allUsers)
                {
                    DirectorySecurity security = directoryInfo.GetAccessControl();
                    // ContainerInherit and ObjectInherit with InheritOnly make the rule apply to
                    // subfolders and files created inside the app folder, not to the app folder
                    // itself.
                    var rule = new FileSystemAccessRule(sid, FileSystemRights.Modify,
                                                        InheritanceFlags.ContainerInherit |
                                                            InheritanceFlags.ObjectInherit,
                                                        PropagationFlags.InheritOnly, AccessControlType.Allow);
                    bool modified;
                    security.ModifyAccessRule(AccessControlModification.Add, rule, out modified);
                    directoryInfo.SetAccessControl(security);
                }
            }
        }

        public override string ToString() { return AppFolderPath; }
    }
}
