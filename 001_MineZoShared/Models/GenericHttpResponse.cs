/*
 * Result of an HTTP call with a required status code.
 */
using System.ComponentModel.DataAnnotations;
using System.Net;

namespace MineZo.Shared.Models;

public record GenericHttpResponse
{
    [Required]
    public required HttpStatusCode StatusCode { get; init; }

    /// <summary>
    /// Set on its own and not computed from StatusCode.
    /// </summary>
    public bool IsSuccessStatusCode { get; init; }
    public string? ErrorMessage { get; init; }
}
