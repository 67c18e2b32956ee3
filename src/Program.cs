/*
 * Runs ProtocolProcessor.init once, then answers each request with what Process returns, sending
 * an empty body when that is null.
 */
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Server.System;

var app = WebApplication.Create(args);
ProtocolProcessor.init();
app.Run(async context => await context.Response.WriteAsync(await ProtocolProcessor.Process(context) ?? ""));
app.Run();
