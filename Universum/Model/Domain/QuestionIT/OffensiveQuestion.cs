/*
 * Links a username to a question id, built on DomainEntity.
 */
using System;
namespace Universum.Model.Domain.QuestionIT
{
	public class OffensiveQuestion : DomainEntity
	{
		public string Username { get; set; }
		public Guid QuestionId { get; set; }
	}
}
