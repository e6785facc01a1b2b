// Stand-in for YHCSK.CObtatoHanbaiCommonSdk, the host sales product's SDK (a COM library of
// the host that cannot be had here). It keeps its own store in a folder: the folder named by the
// environment variable YHCSK_STORE, else "YHCSK" in the temp folder.
//
// Store layout:
//   YHCSK.ini   key=value lines: ServerName, SysUserName, SysPassword, DataName, LoginUserName,
//               LoginUserPwd (the user the host was set up with), Grade, NenHyoji
//   forms.txt   one layout a line, tab separated: serial, kind (T = layout template,
//               U = user form, O = old form), form type, name, comment, image ids ("id;id;"),
//               new-layouter flag (0/1)
//   forms\<serial>.xml   the layout file of each line
//   images.txt  one image a line: id, file name;  images\<id>  the image file
// The folder store\ beside this file is a store set up for a first start: user "user" with
// password "pass", grade 3 (no old forms listed) and one layout template with its layout file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace YHCSK
{
    public class CObtatoHanbaiCommonSdk
    {
        private const string KIND_TEMPLATE = "T";
        private const string KIND_USER = "U";
        private const string KIND_OLD = "O";

        private readonly string _root;
        private readonly Dictionary<string, string> _set = new Dictionary<string, string>();
        private bool _initialized;
        private bool _open;
        private string _loginUser;
        private string _loginPassword;

        private List<FormRecord> _formCursor;
        private List<string[]> _imageCursor;

        public CObtatoHanbaiCommonSdk()
        {
            var env = Environment.GetEnvironmentVariable("YHCSK_STORE");
            _root = string.IsNullOrEmpty(env) ? Path.Combine(Path.GetTempPath(), "YHCSK") : env;
        }

        private string IniPath { get { return Path.Combine(_root, "YHCSK.ini"); } }
        private string FormsPath { get { return Path.Combine(_root, "forms.txt"); } }
        private string ImagesPath { get { return Path.Combine(_root, "images.txt"); } }
        private string FormFile(int serial) { return Path.Combine(Path.Combine(_root, "forms"), serial + ".xml"); }
        private string ImageFile(string id) { return Path.Combine(Path.Combine(_root, "images"), id.ToLowerInvariant()); }

        // ---- session ----

        public bool Initialize(int version)
        {
            _set.Clear();
            if (version <= 0 || !File.Exists(IniPath))
            {
                return false;
            }
            foreach (var line in File.ReadAllLines(IniPath, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                if (eq > 0)
                {
                    _set[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
                }
            }
            _initialized = true;
            return true;
        }

        private string Setting(string key)
        {
            string value;
            return _set.TryGetValue(key, out value) ? value : string.Empty;
        }

        public string GetServerName() { return Setting("ServerName"); }
        public string GetSysUserName() { return Setting("SysUserName"); }
        public string GetSysPassword() { return Setting("SysPassword"); }
        public string GetDataName() { return Setting("DataName"); }
        public void SetServerName(string value) { _set["ServerName"] = value; }
        public void SetSysUserName(string value) { _set["SysUserName"] = value; }
        public void SetSysPassword(string value) { _set["SysPassword"] = value; }
        public void SetDataName(string value) { _set["DataName"] = value; }
        public void SetLoginUserName(string value) { _loginUser = value; }
        public void SetLoginUserPwd(string value) { _loginPassword = value; }

        /// <summary>
        /// Opens the data only for the user and password the host was set up with.
        /// </summary>
        public bool Open()
        {
            _open = _initialized
                && !string.IsNullOrEmpty(_loginUser)
                && _loginUser == Setting("LoginUserName")
                && (_loginPassword ?? string.Empty) == Setting("LoginUserPwd");
            return _open;
        }

        public void Close()
        {
            _open = false;
        }

        public void Terminate()
        {
            _open = false;
            _initialized = false;
        }

        public int GetGrade() { return ReadInt("Grade"); }

        public int GetNenHyoji() { return ReadInt("NenHyoji"); }

        private int ReadInt(string key)
        {
            if (!_open)
            {
                throw new InvalidOperationException("The data is not open.");
            }
            int value;
            int.TryParse(Setting(key), out value);
            return value;
        }

        // ---- layout lists ----

        public bool GetFirstLayoutTemplateInfo(out int serialId, out int formType, out string name, out int status)
        {
            string comment;
            bool isNew;
            return First(r => r.Kind == KIND_TEMPLATE, out serialId, out formType, out name, out comment, out isNew, out status);
        }

        public bool GetNextLayoutTemplateInfo(out int serialId, out int formType, out string name)
        {
            string comment;
            bool isNew;
            return Next(out serialId, out formType, out name, out comment, out isNew);
        }

        /// <summary>
        /// A negative type lists the user forms of every type.
        /// </summary>
        public bool GetFirstUserFormInfo(int getType, out int serialId, out int formCategoryCode, out string formName, out string formRemarks, out int status)
        {
            bool isNew;
            return First(r => r.Kind == KIND_USER && (getType < 0 || r.FormType == getType), out serialId, out formCategoryCode, out formName, out formRemarks, out isNew, out status);
        }

        public bool GetNextUserFormInfo(out int serialId, out int formCategoryCode, out string formName, out string formRemarks)
        {
            bool isNew;
            return Next(out serialId, out formCategoryCode, out formName, out formRemarks, out isNew);
        }

        public bool GetFirstHanbai11FormInfo(out int serialId, out int formCategoryCode, out string formName, out string formRemarks, out bool isNewLayouter, out int status)
        {
            return First(r => r.Kind == KIND_OLD, out serialId, out formCategoryCode, out formName, out formRemarks, out isNewLayouter, out status);
        }

        public bool GetNextHanbai11FormInfo(out int serialId, out int formCategoryCode, out string formName, out string formRemarks, out bool isNewLayouter)
        {
            return Next(out serialId, out formCategoryCode, out formName, out formRemarks, out isNewLayouter);
        }

        private bool First(Func<FormRecord, bool> filter, out int serialId, out int formType, out string name, out string comment, out bool isNew, out int status)
        {
            if (!_open)
            {
                status = -1;
                _formCursor = null;
                return Next(out serialId, out formType, out name, out comment, out isNew);
            }
            status = 0;
            _formCursor = ReadForms().Where(filter).ToList();
            return Next(out serialId, out formType, out name, out comment, out isNew);
        }

        private bool Next(out int serialId, out int formType, out string name, out string comment, out bool isNew)
        {
            serialId = 0;
            formType = 0;
            name = string.Empty;
            comment = string.Empty;
            isNew = false;
            if (_formCursor == null || _formCursor.Count == 0)
            {
                return false;
            }
            var r = _formCursor[0];
            _formCursor.RemoveAt(0);
            serialId = r.Serial;
            formType = r.FormType;
            name = r.Name;
            comment = r.Comment;
            isNew = r.IsNew;
            return true;
        }

        // ---- layout data ----

        /// <summary>
        /// Writes the stored layout file of the given serial to path.
        /// </summary>
        public bool GetLayoutData(int serialId, string path)
        {
            if (!_open || !ReadForms().Any(r => r.Serial == serialId) || !File.Exists(FormFile(serialId)))
            {
                return false;
            }
            File.Copy(FormFile(serialId), path, true);
            return true;
        }

        public bool InsertUserFormData(string filepath, int type, string name, string comment, string guids)
        {
            if (!_open || !File.Exists(filepath))
            {
                return false;
            }
            var forms = ReadForms();
            var record = new FormRecord
            {
                Serial = forms.Count == 0 ? 1 : forms.Max(r => r.Serial) + 1,
                Kind = KIND_USER,
                FormType = type,
                Name = name,
                Comment = comment,
                ImageIds = guids,
                IsNew = true,
            };
            Directory.CreateDirectory(Path.GetDirectoryName(FormFile(record.Serial)));
            File.Copy(filepath, FormFile(record.Serial), true);
            forms.Add(record);
            WriteForms(forms);
            return true;
        }

        public bool UpdateUserFormData(string filepath, int serialId, int type, string name, string comment, string imageGuid)
        {
            var forms = ReadForms();
            var record = forms.FirstOrDefault(r => r.Serial == serialId && r.Kind == KIND_USER);
            if (!_open || record == null || !File.Exists(filepath))
            {
                return false;
            }
            File.Copy(filepath, FormFile(serialId), true);
            record.FormType = type;
            record.Name = name;
            record.Comment = comment;
            record.ImageIds = imageGuid;
            WriteForms(forms);
            return true;
        }

        public bool DeleteUserFormData(int serialId)
        {
            var forms = ReadForms();
            var record = forms.FirstOrDefault(r => r.Serial == serialId && r.Kind == KIND_USER);
            if (!_open || record == null)
            {
                return false;
            }
            forms.Remove(record);
            WriteForms(forms);
            File.Delete(FormFile(serialId));
            return true;
        }

        // ---- images ----

        /// <summary>
        /// True while a user form lists the image among its image ids.
        /// </summary>
        public bool DoesUsingImage(string guid)
        {
            if (!_open)
            {
                throw new InvalidOperationException("The data is not open.");
            }
            return ReadForms().Where(r => r.Kind == KIND_USER)
                .Any(r => r.ImageIds.Split(';').Any(id => string.Equals(id, guid, StringComparison.OrdinalIgnoreCase)));
        }

        /// <summary>
        /// Writes every stored image into the folder path, named by its id, and lists them.
        /// </summary>
        public bool GetFirstImageData(string path, out string id, out string filename, out int status)
        {
            _imageCursor = null;
            if (!_open || !Directory.Exists(path))
            {
                status = -1;
                return GetNextImageData(out id, out filename);
            }
            status = 0;
            _imageCursor = ReadImages();
            foreach (var image in _imageCursor)
            {
                File.Copy(ImageFile(image[0]), Path.Combine(path, image[0]), true);
            }
            return GetNextImageData(out id, out filename);
        }

        public bool GetNextImageData(out string id, out string filename)
        {
            id = string.Empty;
            filename = string.Empty;
            if (_imageCursor == null || _imageCursor.Count == 0)
            {
                return false;
            }
            id = _imageCursor[0][0];
            filename = _imageCursor[0][1];
            _imageCursor.RemoveAt(0);
            return true;
        }

        public bool InsertImageData(string path, string guid, string filename)
        {
            Guid parsed;
            var images = ReadImages();
            if (!_open || !File.Exists(path) || !Guid.TryParse(guid, out parsed)
                || images.Any(i => string.Equals(i[0], guid, StringComparison.OrdinalIgnoreCase)))
            {
                return false;
            }
            Directory.CreateDirectory(Path.GetDirectoryName(ImageFile(guid)));
            File.Copy(path, ImageFile(guid), true);
            images.Add(new[] { guid.ToLowerInvariant(), filename });
            WriteImages(images);
            return true;
        }

        public bool DeleteImageData(string guid)
        {
            var images = ReadImages();
            var image = images.FirstOrDefault(i => string.Equals(i[0], guid, StringComparison.OrdinalIgnoreCase));
            if (!_open || image == null)
            {
                return false;
            }
            images.Remove(image);
            WriteImages(images);
            File.Delete(ImageFile(guid));
            return true;
        }

        // ---- store files ----

        private class FormRecord
        {
            public int Serial;
            public string Kind;
            public int FormType;
            public string Name;
            public string Comment;
            public string ImageIds;
            public bool IsNew;
        }

        private List<FormRecord> ReadForms()
        {
            var list = new List<FormRecord>();
            if (!File.Exists(FormsPath))
            {
                return list;
            }
            foreach (var line in File.ReadAllLines(FormsPath, Encoding.UTF8).Where(l => l.Length > 0))
            {
                var c = line.Split('\t');
                list.Add(new FormRecord
                {
                    Serial = int.Parse(c[0]),
                    Kind = c[1],
                    FormType = int.Parse(c[2]),
                    Name = c.Length > 3 ? c[3] : string.Empty,
                    Comment = c.Length > 4 ? c[4] : string.Empty,
                    ImageIds = c.Length > 5 ? c[5] : string.Empty,
                    IsNew = c.Length > 6 && c[6] == "1",
                });
            }
            return list;
        }

        private void WriteForms(List<FormRecord> forms)
        {
            Directory.CreateDirectory(_root);
            File.WriteAllLines(FormsPath, forms.Select(r => string.Join("\t", new[]
            {
                r.Serial.ToString(), r.Kind, r.FormType.ToString(), Clean(r.Name), Clean(r.Comment),
                Clean(r.ImageIds), r.IsNew ? "1" : "0",
            })).ToArray(), Encoding.UTF8);
        }

        private List<string[]> ReadImages()
        {
            if (!File.Exists(ImagesPath))
            {
                return new List<string[]>();
            }
            return File.ReadAllLines(ImagesPath, Encoding.UTF8).Where(l => l.Length > 0)
                .Select(l => l.Split('\t')).ToList();
        }

        private void WriteImages(List<string[]> images)
        {
            Directory.CreateDirectory(_root);
            File.WriteAllLines(ImagesPath, images.Select(i => i[0] + "\t" + Clean(i[1])).ToArray(), Encoding.UTF8);
        }

        private static string Clean(string value)
        {
            return (value ?? string.Empty).Replace('\t', ' ').Replace('\r', ' ').Replace('\n', ' ');
        }
    }
}
