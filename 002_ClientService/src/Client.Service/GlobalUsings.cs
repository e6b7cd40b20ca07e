global using TranslateMode = Client.Service.StaticService.TranslateMode;
