/*
 * Holds one lab work submission as a plain mutable entity: each property just reads and writes its
 * own backing field, with no checks or conversion.
 */
using System;

namespace Universum.Model.Domain.MyClasses
{
	public // Сущность сдачи лабораторной работы
class LabWorkSubmission: DomainEntity
	{
		/// <summary>
		/// Refers to the submitted lab work article by identifier; nothing here checks that it
		/// exists.
		/// </summary>
		private Guid labWorkArticleId;
		private string username;
		private string fileName;
		private string contentType;
		private DateTime submittedAt;
		public Guid LabWorkArticleId { get => labWorkArticleId; set => labWorkArticleId = value; }
		public string Username { get => username; set => username = value; }
		public string FileName { get => fileName; set => fileName = value; }
		public string ContentType { get => contentType; set => contentType = value; }
		public DateTime SubmittedAt { get => submittedAt; set => submittedAt = value; }
	}
}
