/*
 * Plain holder for a file row's id, parent id, root id, level, attribute byte and name, with no
 * serialization attributes.
 */
namespace Obtato.Drive.Management.Interface.DTO
{
    public class SelectDataForPermissionAndSharingList
    {
        public long FileId { get; set; }

        public long ParentId { get; set; }

        public byte FileAttribute { get; set; }

        public string FileName { get; set; }

        public long RootId { get; set; }

        public int Level { get; set; }
    }
}
