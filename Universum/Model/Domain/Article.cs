/*
 * Base article data, extended by question replies; the services treat it as published once Publish
 * is not later than now.
 */
using System;

namespace Universum.Model.Domain
{
    public class Article : DomainEntity
    {
        public string Title { get; set; }
        public string Text { get; set; }
        public string Slug { get; set; }
        public string Username { get; set; }
        public DateTime Publish { get; set; }
        public DateTime Created { get; set; }
        public int Rating { get; set; }
        public bool Offensive { get; set; }
    }
}
