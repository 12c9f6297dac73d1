/*
 * Holds a user's Guid id, login name, full name and an untyped entity; the constructor sets all
 * four, and every property stays publicly settable afterwards.
 */
using System;

namespace QuareVel.Login
{
    public class LoggedInUserData
    {
        public Guid Id { get; set; }
        public string LoginName { get; set; }
        public string FullName { get; set; }
        public object Entity { get; set; }

        public LoggedInUserData(
            Guid id,
            string loginName,
            string fullName,
            object entity)
        {
            Id = id;
            LoginName = loginName;
            FullName = fullName;
            Entity = entity;
        }
    }
}
