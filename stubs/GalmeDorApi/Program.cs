// Stands in for GalmeDor's product servers: starts the replacement on http://127.0.0.1:5080 unless --urls says otherwise.
GalmeDorApi.ApiServer.Create(null, args).Run();
