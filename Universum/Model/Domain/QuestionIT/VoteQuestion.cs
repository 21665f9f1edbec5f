/*
 * Holds a username, a question id and an integer point count.
 */
using System;
namespace Universum.Model.Domain.QuestionIT
{
	public class VoteQuestion : DomainEntity
	{
		public string Username { get; set; }
		public Guid QuestionId { get; set; }
		public int Points { get; set; }
	}
}
