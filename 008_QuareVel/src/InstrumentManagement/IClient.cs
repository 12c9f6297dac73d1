/*
 * Client description: settable name, serial, image and signature, plus a read-only optional site
 * Guid.
 */
using System;
using System.Drawing;

namespace QuareVel.InstrumentManagement
{
    public interface IClient
    {
        string Name { get; set; }

        string SerialNumber { get; set; } 

        Guid? SiteId { get; }

        Guid? ClientSignature { get; set; }

        Bitmap Image { get; set; }
    }
}
