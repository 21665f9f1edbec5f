/*
 * Declares SystemNetMimeTypeContentTypeResultTests with no members and no TestClass attribute.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;
using Universum.Model.Services;

namespace Universum.Tests.Services
{
  public class SystemNetMimeTypeContentTypeResultTests
  {
  }
}
