/*
 * Links a user profile to an access permission by their ids, with a flag on the link and
 * navigation properties to both ends.
 */
using System;
using System.Xml.Serialization;


namespace QuareVel.UserProfileManagement
{
    public class ProfileAccessPermissionAssociation
    {
        public virtual Guid ProfileId { set; get; }
        public virtual Guid AccessPermissionId { set; get; }
        public virtual bool AccessPermissionFlag { set; get; }

        public virtual AccessPermission AccessPermission { get; set; }
        

        public virtual UserProfile UserProfile { set; get; }
    }
}
