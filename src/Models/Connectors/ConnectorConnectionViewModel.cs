/*
 * Describes a saved connector connection: its Guid id, its alias, and its connector's byte id and
 * name.
 */
using System;

namespace BaseRazorClassLibrary.Models.Connectors
{
    public class ConnectorConnectionViewModel
    {
        public Guid Id { get; set; }
        public string Alias { get; set; }
        public byte ConnectorId { get; set; }
        public string ConnectorName { get; set; }

    }
}
