// Stand-in for YmCommon's EndSupportMessageSettings (outside code): the end-of-support notice settings,
// kept as XML in the user's local application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace Obtato.YmCommon.BizLogic.Activation
{
    public class OSMessageSetting
    {
        public DateTime NextShowDate { get; set; }
    }

    public class EndSupportMessageSettings
    {
        public List<OSMessageSetting> OSMessageSettings { get; set; }

        private static string FilePath
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                    "Obtato", "YmActivate", "EndSupportMessageSettings.xml");
            }
        }

        public static EndSupportMessageSettings GetEmptyData()
        {
            return new EndSupportMessageSettings { OSMessageSettings = new List<OSMessageSetting>() };
        }

        /// <summary>
        /// A missing file gives empty data; an unreadable one throws.
        /// </summary>
        public static EndSupportMessageSettings Open()
        {
            if (!File.Exists(FilePath))
            {
                return GetEmptyData();
            }
            using (FileStream stream = File.OpenRead(FilePath))
            {
                return (EndSupportMessageSettings)new XmlSerializer(typeof(EndSupportMessageSettings)).Deserialize(stream);
            }
        }

        public static void Delete()
        {
            File.Delete(FilePath);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            using (FileStream stream = File.Create(FilePath))
            {
                new XmlSerializer(typeof(EndSupportMessageSettings)).Serialize(stream, this);
            }
        }
    }
}
