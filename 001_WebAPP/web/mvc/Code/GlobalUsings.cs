// Name-clash glue: inside namespace WebApp.*, "BAL" binds to WebApp.BAL, and two ddlvalues classes exist.
global using PageRec = global::BAL.PageRec;
global using CRUDOperations = global::BAL.CRUDOperations;
global using ddlvalues = WebApp.Models.Master.ddlvalues;
