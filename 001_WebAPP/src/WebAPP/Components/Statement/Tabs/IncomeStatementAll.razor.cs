/*
 * Holds state for a grid component over StatementAllView rows and StatementGeneral data: a float
 * total, a flag that starts set, and an iText paragraph containing only a line break.
 */
using WebApp.Shared.GridTemplates;
using Havit.Blazor.Components.Web.Bootstrap;
using WebApp.Support.Enums;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Data.Models;
using Data.Views;
using Data.Views.Base;
using iText.Layout.Element;
using Text = iText.Layout.Element.Text;
using WebApp.Localization.Di;
using WebApp.Support.Extensions;
using WebApp.Support.Components.Base;
using WebApp.Shared.DialogTemplates;
using Havit.Blazor.Components.Web;
using iText.Kernel.Geom;
using WebApp.Shared.ModalTemplates;
using BlazorDownloadFile;

namespace WebApp.Components.Statement.Tabs;

public partial class IncomeStatementAll : GridComponent<StatementAllView, StatementGeneral>
{
    private float _total;
    /// <summary>
    /// Starts true, so the flag is set on a new instance.
    /// </summary>
    private bool _refreshGlassFittings = true;
    /// <summary>
    /// Created once per component instance.
    /// </summary>
    private Paragraph _newline = new(new Text("\n"));

}
