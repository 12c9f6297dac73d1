// Stand-in for the bands of DevExpress.XtraReports.UI (DevExpress 13.2, not served): horizontal strips of a report
// (margins, report and page headers and footers, group headers and footers, the detail band printed once per data
// row, and detail report bands with data of their own).
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraReports.UI
{
    /// <summary>On which pages a page header or footer prints.</summary>
    public enum PrintOnPages { AllPages, NotWithReportHeader, NotWithReportFooter, NotWithReportHeaderAndReportFooter }

    /// <summary>A band of a report.</summary>
    public class Band : XRControl
    {
        /// <summary>Initializes a new instance of the <see cref="Band"/> class.</summary>
        public Band()
        {
            this.SizeF = new System.Drawing.SizeF(0F, 100F);
        }

        /// <summary>Gets or sets whether the band is expanded in the designer (kept).</summary>
        public bool Expanded { get; set; } = true;

        /// <summary>Gets the bands of this band (detail report bands and reports).</summary>
        public BandCollection Bands => new BandCollection(this);
    }

    /// <summary>The band printed once for each data row.</summary>
    public class DetailBand : Band
    {
        /// <summary>Gets or sets whether the band stays on a page with its detail reports (kept).</summary>
        public bool KeepTogetherWithDetailReports { get; set; }
    }

    /// <summary>The band in the top page margin.</summary>
    public class TopMarginBand : Band
    {
    }

    /// <summary>The band in the bottom page margin.</summary>
    public class BottomMarginBand : Band
    {
    }

    /// <summary>The band at the top of each page.</summary>
    public class PageHeaderBand : Band
    {
        /// <summary>Gets or sets on which pages the band prints.</summary>
        public PrintOnPages PrintOn { get; set; }
    }

    /// <summary>The band at the bottom of each page.</summary>
    public class PageFooterBand : Band
    {
        /// <summary>Gets or sets on which pages the band prints.</summary>
        public PrintOnPages PrintOn { get; set; }
    }

    /// <summary>The band at the start of the report.</summary>
    public class ReportHeaderBand : Band
    {
    }

    /// <summary>The band at the end of the report.</summary>
    public class ReportFooterBand : Band
    {
    }

    /// <summary>The band before the detail rows.</summary>
    public class GroupHeaderBand : Band
    {
        /// <summary>Gets or sets the nesting level (higher: outer).</summary>
        public int Level { get; set; }

        /// <summary>Gets or sets whether the band repeats on each page (kept).</summary>
        public bool RepeatEveryPage { get; set; }
    }

    /// <summary>The band after the detail rows.</summary>
    public class GroupFooterBand : Band
    {
        /// <summary>Gets or sets the nesting level (higher: outer).</summary>
        public int Level { get; set; }
    }

    /// <summary>A band with data of its own: its bands print for each of its rows, after the master's detail band.</summary>
    public class DetailReportBand : Band
    {
        /// <summary>Gets or sets the order among the detail report bands.</summary>
        public int Level { get; set; }

        /// <summary>Gets or sets the data (null: the master row, read by <see cref="DataMember"/>).</summary>
        public object DataSource { get; set; }

        /// <summary>Gets or sets the list member of the data.</summary>
        public string DataMember { get; set; } = string.Empty;
    }

    /// <summary>The bands of a report or detail report band (its band child controls).</summary>
    public class BandCollection : IEnumerable<Band>
    {
        private readonly XRControl owner;

        internal BandCollection(XRControl owner) => this.owner = owner;

        /// <summary>Gets the number of bands.</summary>
        public int Count => this.owner.Controls.OfType<Band>().Count();

        /// <summary>Gets the band at <paramref name="index"/>.</summary>
        /// <param name="index">The index.</param>
        public Band this[int index] => this.owner.Controls.OfType<Band>().ElementAt(index);

        /// <summary>Adds a band.</summary>
        /// <param name="band">The band.</param>
        public void Add(Band band) => this.owner.Controls.Add(band);

        /// <summary>Adds bands.</summary>
        /// <param name="bands">The bands.</param>
        public void AddRange(Band[] bands)
        {
            foreach (var band in bands)
            {
                this.Add(band);
            }
        }

        /// <summary>Whether <paramref name="band"/> is one of the bands.</summary>
        /// <param name="band">The band.</param>
        /// <returns>Whether it is.</returns>
        public bool Contains(Band band) => this.owner.Controls.Contains(band);

        /// <summary>Removes a band.</summary>
        /// <param name="band">The band.</param>
        public void Remove(Band band) => this.owner.Controls.Remove(band);

        /// <inheritdoc/>
        public IEnumerator<Band> GetEnumerator() => this.owner.Controls.OfType<Band>().ToList().GetEnumerator();

        /// <inheritdoc/>
        IEnumerator IEnumerable.GetEnumerator() => this.GetEnumerator();
    }
}
