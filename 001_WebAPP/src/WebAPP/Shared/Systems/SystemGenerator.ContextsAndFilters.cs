/*
 * Holds the component's canvas contexts and system models, plus two predicates that compare a
 * model's Type or Id with the component's SystemType or SystemModelId.
 */
using Blazor.Extensions.Canvas.Canvas2D;
using Data.Support.Enums;
using Data.Support.Systems;
using Microsoft.AspNetCore.Components;
using WebApp.Support.Extensions;

namespace WebApp.Shared.Systems;

public partial class SystemGenerator : ComponentBase
{
    private List<Canvas2DContext> _ctx = new();

    private List<SystemModelC> _systemModels = new();

    bool MatchesSystemType(SystemModelC i)
    {
        return i.Type == SystemType;
    }

    bool MatchesSystemModelId(SystemModelC i)
    {
        return i.Id == SystemModelId;
    }
}
